/*
 * Emits an information-level trace event that records a trace source, an lMU.DMe identifier and an
 * hpE.Lpi option. Trace stores all three on the static instance and hands it to zIk.cJ between
 * zLg.cJ and a conditional Rxp.cJ. WriteTo writes the source, then the identifier, then the
 * option's ToString text under a name taken from rx.cJ.
 */
using System.Diagnostics;
using System.Xml;

namespace ZalleVan.HealthCheck
{
    class BlockWriteWcfServiceParseHostOptionTrace : WMP.gMx
    {

		/// <summary>
		/// Overrides the base event id. rx.cJ is called every time the property is read.
		/// </summary>
		internal override string EventId { get { return rx.cJ(44772, rx.m9); } }

		//----------
		// Traceに関すること
		//----------
		internal static void Trace(string traceSource, lMU.DMe txTraceId, hpE.Lpi option)
        {
			// Becomes true only through zLg.cJ's ref argument, and Rxp.cJ in finally runs only in
			// that case.
			bool lockTaken = false;
            var target = instance;
            try
            {
                zLg.cJ(target, ref lockTaken, zLg.lLm);

                instance.traceSource = traceSource;
                instance.txTraceId = txTraceId;
                // WriteTo writes this through option.ToString(), so the logged text is whatever
                // ToString hpE.Lpi provides.
                instance.option = option;

                zIk.cJ(
                        TraceEventType.Information,
                        rx.cJ(44940, rx.m9),
                        Gu.cJ(rx.cJ(45094, rx.m9), Gu.Ie2),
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

            //----------
            // 設定値
            //----------
            dGu.cJ(xml, rx.cJ(45150, rx.m9), option.ToString(), dGu.XC3);
        }

        //----------
        // コンストラクタ
        //----------
        public BlockWriteWcfServiceParseHostOptionTrace()
        {
            n4.cJ(n4.Uv);
        }

        //----------
        // インスタンス
        //----------
        private static BlockWriteWcfServiceParseHostOptionTrace instance;

        //----------
        // トレースソース
        //----------
        private string traceSource;

        //----------
        // トランザクション識別子
        //----------
        private lMU.DMe txTraceId;

        //----------
        // 設定値
        //----------
        private hpE.Lpi option;
    }
}
