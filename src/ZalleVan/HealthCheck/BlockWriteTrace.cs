/*
 * Emits a warning-level trace event that records a trace source, an N2D.x20 identifier and a
 * dMW.wMv callback. Trace stores the three on the shared static instance and passes it to zIk.cJ
 * between zLg.cJ and Rxp.cJ. WriteTo writes the source, then the identifier through sIZ.cJ, then
 * the callback's ToString text under a name taken from rx.cJ.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWriteTrace : WMP.gMx
    {
        internal override string EventId { get { return rx.cJ(39612, rx.m9); } }


        //----------
        // Traceに関すること
        //----------
        internal static void Trace(string traceSource, N2D.x20 enTraceId, dMW.wMv callback)
        {
            // Stays false unless zLg.cJ sets it through the ref argument, and the finally block
            // releases through Rxp.cJ only in that case.
            bool lockTaken = false;
            // Captured before try so that zLg.cJ and Rxp.cJ in finally receive the same object.
            var target = instance;
            try
            {
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                instance.traceSource = traceSource;
                instance.traceId = enTraceId;
                // WriteTo calls ToString on this field with no null check, so a null callback
                // makes WriteTo throw NullReferenceException.
                instance.callback = callback;

                zIk.cJ(
                    TraceEventType.Warning,
                    rx.cJ(39790, rx.m9),
                    Gu.cJ(rx.cJ(39954, rx.m9), Gu.Ie2),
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
            yIs.cJ(xml, this.traceSource, yIs.oIO);

            //----------
            // トレース識別子
            //----------
            sIZ.cJ(xml, this.traceId, sIZ.CIA);

            //----------
            // コールバック
            //----------
            dGu.cJ(xml, rx.cJ(39572, rx.m9), this.callback.ToString(), dGu.XC3);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWriteTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // コンストラクタ(static)
        //----------
        static BlockWriteTrace()
        {
            n4.cJ(n4.Uv);
            // The runtime runs this once before the type's first use, so Trace always writes into
            // an existing instance.
            instance = new BlockWriteTrace();
        }

        //----------
        // インスタンス
        //----------
        private static BlockWriteTrace instance;

        //----------
        // トレース識別子
        //----------
        private N2D.x20 traceId;

        //----------
        // 書き込み用コールバック
        //----------
        private dMW.wMv callback;

        //----------
        // トレースソース
        //----------
        private string traceSource;
    }
}
