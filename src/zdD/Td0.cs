/*
 * On entry, runs two Egt steps on the transaction, then either passes igk's result to EeM or
 * brackets an EeM call on d7H between Rxp steps.
 */
namespace zdD
{
    internal class Td0 : kdn.fdG
    {
        /// <summary>
        /// Both static accessors return null until this is assigned.
        /// </summary>
        internal static Td0 SharedInstance;

        internal override void EnterState(ddO.ndZ tx)
        {
            Egt.cJ(this, tx, Egt.MWQ);
            Egt.cJ(this, tx, Egt.qmA);

            // A null j7s skips the Rxp bracket entirely.
            if (krH.cJ(ref tx.kq6, krH.Dre).j7s == null)
            {
                EeM.cJ(igk.cJ(tx, igk.jgF), EeM.CrB);
                return;
            }

            // The finally block ensures JUV follows TLW even when the EeM call throws.
            Rxp.cJ(tx, Rxp.TLW);
            try
            {
                EeM.cJ(krH.cJ(ref tx.kq6, krH.Dre).d7H, EeM.f6e);
            }
            finally
            {
                Rxp.cJ(tx, Rxp.JUV);
            }
        }

        internal override void Phase0VolatilePrepareDone(ddO.ndZ tx)
        {
        }

        public Td0()
        {
            n4.cJ(n4.Uv);
        }

        internal static bool IsSharedInstanceMissing()
        {
            return SharedInstance == null;
        }

        internal static Td0 GetSharedInstance()
        {
            return SharedInstance;
        }
    }
}
