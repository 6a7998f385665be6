/*
 * A state whose entry makes two Egt calls, the second passing the uer field of igk.cJ's result.
 */
using ddO;
using pds;

namespace WdK
{
    internal class Mdg : VdH
    {
        public Mdg()
        {
            n4.cJ(n4.Uv);
        }

        internal override void EnterState(ndZ tx)
        {
            Egt.cJ(this, tx, Egt.MWQ);

            Egt.cJ(igk.cJ(tx, igk.jgF).uer, tx, Egt.zrl);
        }
    }
}
