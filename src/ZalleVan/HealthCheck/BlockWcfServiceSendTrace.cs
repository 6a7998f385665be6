/*
 * Emits a warning-level trace event that records a trace source and two lMU.DMe identifiers, one
 * passed as the scope identifier and one as the current identifier. Trace writes all three onto
 * the static instance and hands it to zIk.cJ between zLg.cJ and a conditional Rxp.cJ. WriteTo
 * outputs them to an XmlWriter in this order: source, scope identifier, current identifier.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWcfServiceSendTrace : WMP.gMx
    {
        /// <summary>
        /// Overrides the base event id. rx.cJ is evaluated on each read.
        /// </summary>
        internal override string EventId { get { return rx.cJ(43596, rx.m9); } }

        //----------
        // Traceに関すること
        //----------
        internal static void Trace(string traceSource, lMU.DMe scopeTxTraceId, lMU.DMe currentTxTraceId)
        {
			// Set only through zLg.cJ's ref argument, so Rxp.cJ in finally runs only after zLg.cJ
			// has set it to true.
			bool lockTaken = false;
            var target = instance;
            try
            {
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                instance.traceSource = traceSource;
                instance.scopeTxTraceId = scopeTxTraceId;
                // WriteTo passes both identifiers to dIt.cJ with identical other arguments, so the
                // write order is what separates them in the output.
                instance.currentTxTraceId = currentTxTraceId;

                zIk.cJ(
                        TraceEventType.Warning,
                        rx.cJ(43782, rx.m9),
                        Gu.cJ(rx.cJ(43976, rx.m9), Gu.Ie2),
                        instance,
                        zIk.EIF);
            }
            finally
            {
                if (lockTaken) Rxp.cJ(target, Rxp.TLW);
            }
        }

        //----------
        // 出力に関すること
        //----------
        internal override void WriteTo(XmlWriter xml)
        {
            //----------
            // トレースソース
            //----------
            yIs.cJ(xml, traceSource, yIs.oIO);

            //----------
            // 呼出元トランザクション識別子
            //----------
            dIt.cJ(xml, scopeTxTraceId, dIt.uIV);

            //----------
            // 現在のトランザクション識別子
            //----------
            dIt.cJ(xml, currentTxTraceId, dIt.uIV);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWcfServiceSendTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // インスタンス
        //----------
        private static BlockWcfServiceSendTrace instance;

        //----------
        // トレースソース
        //----------
        private string traceSource;

        //----------
        // 呼出元トランザクション識別子
        //----------
        private lMU.DMe scopeTxTraceId;

        //----------
        // 現在のトランザクション識別子
        //----------
        private lMU.DMe currentTxTraceId;
    }
}
