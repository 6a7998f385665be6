namespace COM {
    internal abstract class InstanceHolder {
        /// <summary>
        /// One static slot shared by all subclasses; it stays null until some code assigns it.
        /// </summary>
        internal static InstanceHolder Instance;
        internal static bool IsMissing() {
            return Instance == null;
        }
        /// <summary>
        /// Returns null while IsMissing is true.
        /// </summary>
        internal static InstanceHolder GetInstance() {
            return Instance;
        }
    }
}
