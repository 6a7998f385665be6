/*
 * Declarative security attribute that turns its Unrestricted flag into a ProtectionPermission when
 * the runtime asks it for the permission it stands for. Constructing the attribute first calls
 * ProtectionRuntime.Initialize with its handle. A static current slot is read through HasNoCurrent
 * and GetCurrent, which this class never assigns.
 */
#region

using System;
using System.Security;
using System.Security.Permissions;
using Protection.Permissions;

#endregion

namespace Protection.Attributes
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    internal sealed class ProtectionPermissionAttribute : CodeAccessSecurityAttribute
    {
        private bool unrestricted;
        internal static ProtectionPermissionAttribute current;
        public bool Unrestricted
        {
            get
            {
                return this.unrestricted;
            }
            set
            {
                this.unrestricted = value;
            }
        }

        public ProtectionPermissionAttribute(SecurityAction action)
          : base(action)
        {
            ProtectionRuntime.Initialize(ProtectionRuntime.InitializeHandle);
        }

        /// <summary>
        /// Only the two whole states exist, so the flag maps directly: true gives
        /// PermissionState.Unrestricted and false gives PermissionState.None, with no partial
        /// grants in between.
        /// </summary>
        public override IPermission CreatePermission()
        {
            if (this.Unrestricted)
                return (IPermission)new ProtectionPermission(PermissionState.Unrestricted);
            return (IPermission)new ProtectionPermission(PermissionState.None);
        }

        internal static bool HasNoCurrent()
        {
            if (ProtectionPermissionAttribute.current != null)
            {
                return false;
            }

            return true;
        }

        internal static ProtectionPermissionAttribute GetCurrent()
        {
            return ProtectionPermissionAttribute.current;
        }
    }
}
