namespace PELRINO
{
    /// <summary>
    /// The kind of a store product.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
