namespace BradaVan.ZenleMex
{
    /// <summary>A key and its value, as listed in an options editor.</summary>
    public class Pair<TKey, TValue>
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }
}
