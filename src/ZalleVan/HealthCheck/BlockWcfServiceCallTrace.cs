/*
 * Emits a warning-level trace event carrying a trace source and an lMU.DMe identifier. Trace
 * stores both in the single instance built by the static constructor and passes it to zIk.cJ. That
 * work happens between zLg.cJ and Rxp.cJ on the same object. WriteTo writes the two stored values
 * to an XmlWriter, trace source first.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWcfServiceCallTrace : WMP.gMx
    {
        /// <summary>
        /// Overrides the base event id. rx.cJ is evaluated on each read, with no caching.
        /// </summary>
        internal override string EventId { get { return rx.cJ(43146, rx.m9); } }

        //----------
        // Traceに関すること
        //----------
        internal static void Trace(string traceSource, lMU.DMe txTraceId)
        {
            // Becomes true only if zLg.cJ sets it through the ref argument. The finally block
            // checks it, so Rxp.cJ is skipped when zLg.cJ never set it.
            bool lockTaken = false;
            var target = instance;
            try
            {
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                // These values stay on the shared instance after Trace returns, so a later WriteTo
                // writes what the latest call stored.
                instance.traceSource = traceSource;
                instance.txTraceId = txTraceId;

                zIk.cJ(
                    TraceEventType.Warning,
                    rx.cJ(43338, rx.m9),
                    Gu.cJ(rx.cJ(43516, rx.m9), Gu.Ie2),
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
            // トランザクション識別子
            //----------
            dIt.cJ(xml, txTraceId, dIt.uIV);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWcfServiceCallTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // コンストラクタ(static)
        //----------
        static BlockWcfServiceCallTrace()
        {
            n4.cJ(n4.Uv);
            // Created once by the static constructor, which the runtime runs before the type's
            // first use, so Trace finds it already set.
            instance = new BlockWcfServiceCallTrace();
        }

        //----------
        // インスタンス
        //----------
        private static BlockWcfServiceCallTrace instance;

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
