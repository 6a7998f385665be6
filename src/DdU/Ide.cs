/*
 * A transaction state that always reports Committed. Entering it makes a fixed series of calls on
 * the transaction, visits each element of two collections, then adds calls guarded by a check and
 * by the transaction's yqt flag. Rollback from this state always throws, and EndCommit does
 * nothing.
 */
using System;
using kd4;
using ddO;
using jpa;

namespace DdU
{
    internal class Ide : tdo
    {
        public Ide()
        {
            n4.cJ(n4.Uv);
        }

        internal override void EnterState(ndZ tx)
        {
            Egt.cJ(this, tx, Egt.FWi);
            Egt.cJ(this, tx, Egt.MWQ);

            // Each element is passed along with its own OCz value; a zero o7k skips the loop.
            for (int index = 0; index < tx.kq6.o7k; index++)
            {
                GWx.cJ(tx.kq6.e7t[index].OCz, tx.kq6.e7t[index], GWx.Wr4);
            }

            for (int index = 0; index < tx.cqe.o7k; index++)
            {
                GWx.cJ(tx.cqe.e7t[index].OCz, tx.cqe.e7t[index], GWx.Wr4);
            }

            Egt.cJ(ymg.cJ(ymg.Umm), tx, Egt.NWd);

            if (XL7.cJ(XL7.AaM))
            {
                pgM.cJ(Gu.cJ(rx.cJ(28174, rx.m9), Gu.Ie2), yab.cJ(tx, yab.JgG), pgM.drv);
            }

            EeM.cJ(tx, EeM.fWw);

            if (tx.yqt)
            {
                EeM.cJ(tx, EeM.GW2);
            }
        }

        internal override hp5 get_Status(ndZ tx)
        {
            return hp5.Committed;
        }

        internal override void Rollback(ndZ tx, Exception e)
        {
            // Throws instead of undoing anything, so rolling back here always surfaces as an
            // error.
            throw zmb.cJ(Gu.cJ(rx.cJ(28174, rx.m9), Gu.Ie2), tx.aq5, s8W.cJ(tx, s8W.Mat), zmb.ymz);
        }

        internal override void EndCommit(ndZ tx)
        {
        }
    }
}
