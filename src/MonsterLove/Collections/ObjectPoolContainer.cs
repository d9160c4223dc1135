namespace MonsterLove.Collections
{
    /// <summary>
    /// Pairs a pooled item with its in-use flag. Consume and Release only flip the flag and never
    /// touch Item.
    /// </summary>
    public class ObjectPoolContainer<T>
    {
        /// <summary>
        /// Gets a value indicating whether this container is in use.
        /// </summary>
        /// <value>
        /// <c>true</c> if this container is in use; otherwise, <c>false</c>.
        /// </value>
        public bool Used { get; private set; }

        /// <summary>
        /// Consume this instance.
        /// </summary>
        public void Consume()
        {
            Used = true;
        }

        public T Item { get; set; }

        /// <summary>
        /// Release this instance.
        /// </summary>
        public void Release()
        {
            Used = false;
        }
    }
}
