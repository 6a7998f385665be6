/*
 * Emits a verbose-level trace event with a trace source and an lMU.DMe identifier. Trace sets both
 * fields on the one static instance and passes it to zIk.cJ. WriteTo writes the trace source and
 * then the identifier to an XmlWriter.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWriteWcfServiceHostDisplayNameTrace : WMP.gMx
    {
        /// <summary>
        /// Overrides the base event id. rx.cJ runs on every read.
        /// </summary>
        internal override string EventId { get { return rx.cJ(45578, rx.m9); } }

        /// <summary>
        /// zIk.cJ runs only after zLg.cJ has run on the captured instance, and Rxp.cJ in finally
        /// runs only when zLg.cJ set lockTaken to true.
        /// </summary>
        internal static void Trace(string traceSource, lMU.DMe txTraceId)
        {
			bool lockTaken = false;
            var target = instance;
            try
            {
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                instance.traceSource = traceSource;
                instance.txTraceId = txTraceId;

                zIk.cJ(
                    TraceEventType.Verbose,
                    rx.cJ(45728, rx.m9),
                    Gu.cJ(rx.cJ(45864, rx.m9), Gu.Ie2),
                    instance,
                    zIk.EIF);
            }
            finally
            {
                if (lockTaken) Rxp.cJ(target, Rxp.TLW);
            }
        }

        /// <summary>
        /// Reads the fields that the most recent Trace call stored. Nothing here resets them, so
        /// they keep their values between calls.
        /// </summary>
        internal override void WriteTo(XmlWriter xml)
        {
            //----------
            // トレースソース
            //----------
            yIs.cJ(xml, traceSource, yIs.oIO);

            //----------
            // トランザクション識別子
            //----------
            dIt.cJ(xml, txTraceId, dIt.uIV);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWriteWcfServiceHostDisplayNameTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // コンストラクタ(static)
        //----------
        static BlockWriteWcfServiceHostDisplayNameTrace()
        {
            n4.cJ(n4.Uv);
            // Built once by the static constructor before the type's first use, then shared by
            // every Trace call.
            instance = new BlockWriteWcfServiceHostDisplayNameTrace();
        }

        //----------
        // インスタンス
        //----------
        private static BlockWriteWcfServiceHostDisplayNameTrace instance;

        //----------
        // トレースソース
        //----------
        private string traceSource;

        //----------
        // トランザクション識別子
        //----------
        private lMU.DMe txTraceId;
    }
}
