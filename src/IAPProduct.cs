/*
 * A product of the in-app shop: its store id and type, and what buying it gives.
 */
using UnityEngine.Purchasing;

public interface IAPProduct
{
    string ID { get; }
    ProductType ProductType { get; }
    void Consume();
}
