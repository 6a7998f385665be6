/*
 * Brackets work in a disposable scope. CreateActivity returns a scope only when three checks on
 * the new Guid pass: XL7, a comparison with Guid.Empty, and a comparison with the value from u8Q.
 * The constructor saves the previous value and calls t8e.cJ with the new Guid. Dispose repeats
 * those calls with the saved Guid.
 */
using System;

namespace Activities
{
  internal class ActivityScope : IDisposable
  {
    private Guid previousActivityId;
    private Guid activityId;
    private bool emitTransfer;
    private bool restoreActivity;

    private ActivityScope(ref Guid newGuid, bool emitTransfer)
    {
      n4.cJ(n4.Uv);
      this.emitTransfer = emitTransfer;
      if (!XL7.cJ(XL7.alD) || !w7W.cJ(newGuid, Guid.Empty, w7W.K7b))
        return;
      this.activityId = newGuid;
      this.previousActivityId = u8Q.cJ(u8Q.qll);
      if (!w7W.cJ(this.previousActivityId, newGuid, w7W.K7b))
        return;
      this.restoreActivity = true;
      if (this.emitTransfer)
        t8e.cJ(newGuid, t8e.SlI);
      t8e.cJ(newGuid, t8e.Hlt);
    }

    internal static ActivityScope CreateActivity(Guid newGuid, bool emitTransfer)
    {
      // Null comes back when any check fails; a using block accepts null, so callers need no extra
      // branch.
      ActivityScope activityScope = (ActivityScope) null;
      if (XL7.cJ(XL7.alD) && w7W.cJ(newGuid, Guid.Empty, w7W.K7b) && w7W.cJ(newGuid, u8Q.cJ(u8Q.qll), w7W.K7b))
        activityScope = new ActivityScope(ref newGuid, emitTransfer);
      return activityScope;
    }

    public void Dispose()
    {
      if (!this.restoreActivity)
        return;
      // Cleared before the calls, so a second Dispose does nothing.
      this.restoreActivity = false;
      if (this.emitTransfer)
        t8e.cJ(this.previousActivityId, t8e.SlI);
      t8e.cJ(this.previousActivityId, t8e.Hlt);
    }
  }
}
