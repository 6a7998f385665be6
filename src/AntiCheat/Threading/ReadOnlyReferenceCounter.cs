namespace AntiCheat.Threading
{
    #region Internal

    /// <summary>
    /// Base type for classes that represent read-only reference counters.
    /// </summary>
    /// <typeparam name="TValue">The type of underlying values.</typeparam>
    internal abstract class ReadOnlyReferenceCounter<TValue> where TValue : class
    {
        /// <summary>
        /// Gets the underlying value of the counter.
        /// </summary>
        public abstract TValue Value { get; }

        /// <summary>
        /// Attempts to add a new reference to the counter.
        /// </summary>
        /// <returns>True if a new reference has been added, otherwise false.</returns>
        public abstract bool TryAddReference();

        /// <summary>
        /// Releases an existing reference to the counter.
        /// </summary>
        public abstract void ReleaseReference();
    }

    #endregion
}
