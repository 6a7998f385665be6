/*
 * Identifies a trace by a string and an int; Empty is the default value. Equals returns false for
 * other types or when Lr.cJ on the two values read through WgU.cJ is true. It then compares the
 * ints read through rlH.cJ. == and != delegate to Equals, which boxes the second operand.
 */
using System;

namespace Tracing
{
  internal struct TransactionTraceIdentifier
  {
    public static readonly TransactionTraceIdentifier Empty;
    private string transactionIdentifier;
    private int cloneIdentifier;

    public string TransactionIdentifier => this.transactionIdentifier;

    public int CloneIdentifier => this.cloneIdentifier;

    public override int GetHashCode() => f0d.cJ((object) this, f0d.PhZ);

    public override bool Equals(object objectToCompare)
    {
      TransactionTraceIdentifier other = new TransactionTraceIdentifier();
      if (!(objectToCompare is TransactionTraceIdentifier))
        return false;
      other = (TransactionTraceIdentifier) objectToCompare;
      if (Lr.cJ(WgU.cJ(ref other, WgU.vgC), WgU.cJ(ref this, WgU.vgC), Lr.Q4x))
        return false;
      return rlH.cJ(ref other, rlH.kle) == rlH.cJ(ref this, rlH.kle);
    }

    public static bool operator ==(TransactionTraceIdentifier id1, TransactionTraceIdentifier id2) => id1.Equals((object) id2);

    public static bool operator !=(TransactionTraceIdentifier id1, TransactionTraceIdentifier id2) => !id1.Equals((object) id2);

    static TransactionTraceIdentifier() => n4.cJ(n4.Uv);
  }
}
