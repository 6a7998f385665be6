/*
 * A category attribute whose text goes through Gu.cJ when the component model asks for the
 * localized string.
 */
using System;
using System.ComponentModel;

namespace Categories
{
  [AttributeUsage(AttributeTargets.All)]
  internal sealed class LocalizedCategoryAttribute : CategoryAttribute
  {
    public LocalizedCategoryAttribute(string category)
      : base(category)
    {
      n4.cJ(n4.Uv);
    }

    protected override string GetLocalizedString(string value) => Gu.cJ(value, Gu.Ie2);
  }
}
