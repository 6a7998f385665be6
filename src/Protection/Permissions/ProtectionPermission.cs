/*
 * Code-access permission whose whole state is one unrestricted flag, so every set operation
 * reduces to comparing two booleans. Intersect, Union and IsSubsetOf cast the other operand to
 * this type and turn an InvalidCastException into an ArgumentException, while ToXml and FromXml
 * round-trip the flag through an IPermission element. Each construction, including the one inside
 * Copy, runs ProtectionRuntime.Initialize first. A static current slot is read by HasNoCurrent and
 * GetCurrent but not assigned in this class.
 */
#region

using System;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.Text;

#endregion

namespace Protection.Permissions
{
    [Serializable]
    internal sealed class ProtectionPermission : CodeAccessPermission, IUnrestrictedPermission
    {
        private bool unrestricted;
        internal static ProtectionPermission current;

        public ProtectionPermission(PermissionState state)
        {
            ProtectionRuntime.Initialize(ProtectionRuntime.InitializeHandle);

            if (state == PermissionState.Unrestricted)
            {
                this.unrestricted = true;
            }
            else
            {
                this.unrestricted = false;
            }
        }

        public bool IsUnrestricted()
        {
            return this.unrestricted;
        }

        /// <summary>
        /// Builds through the None constructor and then copies the flag, so the result matches this
        /// instance and is a new object the caller may change.
        /// </summary>
        public override IPermission Copy()
        {
            ProtectionPermission permission1 = new ProtectionPermission(PermissionState.None);
            if (this.unrestricted)
            {
                permission1.unrestricted = true;
            }
            else
            {
                permission1.unrestricted = false;
            }

            return permission1;
        }

        /// <summary>
        /// A null target is treated as the empty permission, so the intersection is null.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            try
            {
                if (target == null)
                {
                    return null;
                }

                ProtectionPermission permission1 = (ProtectionPermission) target;
                // An unrestricted target returns a copy of this; otherwise the target instance
                // itself is returned rather than a copy, e.g. this unrestricted and target
                // restricted gives the restricted target.
                if (permission1.unrestricted)
                {
                    return this.Copy();
                }

                return permission1;
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException("Argument_WrongType", nameof(ProtectionPermission));
            }
        }

        /// <summary>
        /// Unrestricted wins: an unrestricted target is returned as is, and every other case, null
        /// target or both restricted, yields a copy of this.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            try
            {
                if (target == null)
                    return this.Copy();
                ProtectionPermission permission1 = (ProtectionPermission) target;
                if (permission1.unrestricted)
                    return permission1;
                return this.Copy();
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException("Argument_WrongType", nameof(ProtectionPermission));
            }
        }

        public override bool IsSubsetOf(IPermission target)
        {
            // A null target counts as the empty permission, so only a restricted permission is its
            // subset.
            if (target == null)
                return !this.unrestricted;
            try
            {
                ProtectionPermission permission = (ProtectionPermission) target;
                // Restricted is a subset of anything, while unrestricted is a subset only of
                // unrestricted; e.g. true against false gives false.
                if (!this.unrestricted || permission.unrestricted)
                    return true;
                return false;
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException("Argument_WrongType", nameof(ProtectionPermission));
            }
        }

        public override SecurityElement ToXml()
        {
            SecurityElement securityElement = new SecurityElement("IPermission");
            Type type = this.GetType();
            StringBuilder stringBuilder = new StringBuilder(type.Assembly.FullName);
            stringBuilder.Replace('"', '\'');
            securityElement.AddAttribute("class", type.FullName + ", " + stringBuilder);
            securityElement.AddAttribute("version", "1");
            // bool.ToString writes True or False, which FromXml reads back with Convert.ToBoolean
            // under the invariant culture.
            securityElement.AddAttribute("Unrestricted", this.unrestricted.ToString());
            return securityElement;
        }

        public override void FromXml(SecurityElement securityElement)
        {
            if (securityElement == null)
                throw new ArgumentNullException(nameof(securityElement));
            if (!string.Equals(securityElement.Tag, "IPermission"))
                throw new ArgumentException("Argument_WrongType", nameof(securityElement));
            // A missing Unrestricted attribute leaves the permission restricted, while a value
            // Convert.ToBoolean cannot parse throws FormatException and leaves the flag unchanged.
            string strA = securityElement.Attribute("Unrestricted");
            if (strA != null)
                this.unrestricted = Convert.ToBoolean(strA, CultureInfo.InvariantCulture);
            else
                this.unrestricted = false;
        }

        internal static bool HasNoCurrent()
        {
            if (ProtectionPermission.current != null)
            {
                return false;
            }

            return true;
        }

        internal static ProtectionPermission GetCurrent()
        {
            return ProtectionPermission.current;
        }
    }
}
