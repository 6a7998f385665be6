/*
 * Emits a verbose-level trace event that carries a trace source, a System.Type and a node name.
 * Trace copies its arguments into the one shared instance and hands that instance to zIk.cJ.
 * WriteTo then writes the stored values to an XmlWriter in a fixed order. Because every call
 * reuses that one object, WriteTo sees whatever the latest Trace call stored.
 */
using System;
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockOccurResultXTrace : WMP.gMx
    {
        /// <summary>
        /// Overrides the base event id. The value comes from rx.cJ on every read and is not cached.
        /// </summary>
        internal override string EventId { get { return rx.cJ(46550, rx.m9); } }


        //----------
        // Traceに関すること
        //----------
        internal static void Trace(string traceSource, System.Type tmType, string nodeName)
        {
            // Set only through the ref argument of zLg.cJ, so Rxp.cJ in the finally block runs
            // only when zLg.cJ has set this to true.
            bool lockTaken = false;
            // Captured before the try block so that zLg.cJ and the finally block's Rxp.cJ both
            // receive the same object.
            var target = instance;
            try
            {
                // The fields are assigned only after this call. Rxp.cJ on the same target still
                // runs in finally if a later step throws.
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                instance.traceSource = traceSource;
                instance.classType = tmType;
                instance.nodeName = nodeName;

                zIk.cJ(
                    TraceEventType.Verbose,
                    rx.cJ(46726, rx.m9),
                    Gu.cJ(rx.cJ(46888, rx.m9), Gu.Ie2),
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
            // クラスタイプ
            //----------
            dGu.cJ(xml, rx.cJ(46952, rx.m9), AB.cJ(this.classType, AB.Wxu), dGu.XC3);

            N2.cJ(xml, rx.cJ(47000, rx.m9), N2.e7M);

            //----------
            // 名前
            //----------
            dGu.cJ(xml, rx.cJ(47060, rx.m9), this.nodeName, dGu.XC3);

            eQo.cJ(xml, eQo.y79);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockOccurResultXTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // コンストラクタ(static)
        //----------
        static BlockOccurResultXTrace()
        {
            n4.cJ(n4.Uv);
            // The runtime runs the static constructor once, before the type is first used, so
            // instance already exists when Trace is first called.
            instance = new BlockOccurResultXTrace();
        }

        //----------
        // インスタンス
        //----------
        private static BlockOccurResultXTrace instance;

        //----------
        // トレースソース
        //----------
        private string traceSource;

        private Type classType;

        //----------
        // 名前
        //----------
        private string nodeName;
    }
}
