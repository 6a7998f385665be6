/*
 * Emits a warning-level trace event holding a trace source and an lMU.DMe identifier. Trace stores
 * both on the single static instance and hands it to zIk.cJ. WriteTo writes the stored pair to an
 * XmlWriter.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWriteScopeTrace : WMP.gMx
    {
        /// <summary>
        /// Overrides the base event id. The value comes from rx.cJ on every read and is not cached.
        /// </summary>
        internal override string EventId { get { return rx.cJ(44072, rx.m9); } }

        /// <summary>
        /// Runs zIk.cJ between zLg.cJ and Rxp.cJ on the same captured instance. Rxp.cJ is skipped
        /// unless zLg.cJ set lockTaken to true.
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
                    TraceEventType.Warning,
                    rx.cJ(44244, rx.m9),
                    Gu.cJ(rx.cJ(44402, rx.m9), Gu.Ie2),
                    instance,
                    zIk.EIF);
            }
            finally
            {
                if (lockTaken) Rxp.cJ(target, Rxp.TLW);
            }
        }

        /// <summary>
        /// 出力に関する処理
        /// </summary>
        internal override void WriteTo(System.Xml.XmlWriter xml)
        {
            //トレースソース
            yIs.cJ(xml, traceSource, yIs.oIO);

            //トランザクション識別子
            dIt.cJ(xml, txTraceId, dIt.uIV);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWriteScopeTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // コンストラクタ(static)
        //----------
        static BlockWriteScopeTrace()
        {
            n4.cJ(n4.Uv);
            // The static constructor runs once before the type is first used, so this instance
            // exists before any Trace call.
            instance = new BlockWriteScopeTrace();
        }

        //----------
        // インスタンス
        //----------
        private static BlockWriteScopeTrace instance;

        /// <summary>
        /// Holds the value from the last Trace call until the next call overwrites it.
        /// </summary>
        private string traceSource;

        //トランザクション識別子
        private lMU.DMe txTraceId;
    }
}
