/*
 * Emits an information-level trace event with a trace source and an lMU.DMe identifier. Trace
 * overwrites both fields of the one static instance and gives that instance to zIk.cJ. It does
 * this between zLg.cJ and a guarded Rxp.cJ in finally. WriteTo writes the trace source and then
 * the identifier to an XmlWriter.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWcfServiceHostParseHostOptionResultTrace : WMP.gMx
    {
        /// <summary>
        /// Overrides the base event id. rx.cJ is called each time the property is read.
        /// </summary>
        internal override string EventId { get { return rx.cJ(42342, rx.m9); } }

        //----------
        // Traceに関すること
        //----------
        internal static void Trace(string traceSource, lMU.DMe txTraceId)
        {
            bool lockTaken = false;
            // Captured before try so that the finally block passes Rxp.cJ the same object that was
            // given to zLg.cJ.
            BlockWcfServiceHostParseHostOptionResultTrace target = instance;
            try
            {
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                // The stored values persist on the shared instance after Trace returns, so a later
                // WriteTo writes the latest call's values.
                instance.traceSource = traceSource;
                instance.txTraceId = txTraceId;

                zIk.cJ(
                        TraceEventType.Information,
                        rx.cJ(42516, rx.m9),
                        Gu.cJ(rx.cJ(42676, rx.m9), Gu.Ie2),
                        instance,
                        zIk.EIF);
            }
            finally
            {
                // Runs only when zLg.cJ set lockTaken to true; if zLg.cJ threw before setting it,
                // nothing is passed to Rxp.cJ.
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
            // トランザクション識別子
            //----------
            dIt.cJ(xml, txTraceId, dIt.uIV);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWcfServiceHostParseHostOptionResultTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // コンストラクタ(static)
        //----------
        static BlockWcfServiceHostParseHostOptionResultTrace()
        {
            n4.cJ(n4.Uv);
            // The runtime runs the static constructor once before first use, so this object is the
            // one that every Trace call reuses.
            instance = new BlockWcfServiceHostParseHostOptionResultTrace();
        }

        //----------
        // インスタンス
        //----------
        private static BlockWcfServiceHostParseHostOptionResultTrace instance;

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
