/*
 * Base for shop products: keeps the store id given at construction and leaves the store product
 * type and the purchase effect, Consume, to subclasses.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public abstract class IAPProductBase : IAPProduct
{
    private string id = "";

    public string ID { get { return id; } }

    public abstract ProductType ProductType { get; }

    public IAPProductBase(string id)
    {
        this.id = id;
    }

    public abstract void Consume();
}
