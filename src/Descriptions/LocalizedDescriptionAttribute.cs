/*
 * A description attribute that, on its first read, replaces its stored text with the Gu.cJ result
 * and then returns the stored text.
 */
using System;
using System.ComponentModel;

namespace Descriptions
{
  [AttributeUsage(AttributeTargets.All)]
  internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
  {
    private bool localized;

    public LocalizedDescriptionAttribute(string description)
      : base(description)
    {
      n4.cJ(n4.Uv);
    }

    public override string Description
    {
      get
      {
        if (!this.localized)
        {
          // Set before the lookup, so later reads return the stored value without repeating it.
          this.localized = true;
          AH5.cJ((object) this, Gu.cJ(LLv.cJ((object) this, LLv.elW), Gu.Ie2), AH5.Ilr);
        }
        return LLv.cJ((object) this, LLv.elW);
      }
    }
  }
}
