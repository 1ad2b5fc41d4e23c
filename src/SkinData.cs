/// <summary>
/// Read-only description of one skin: numeric id, resource name prefix, localized name and price.
/// </summary>
public class SkinData
{
    public readonly int id;
    public readonly string skinId;
    public readonly string name;
    public readonly int price;


    public SkinData(int id, string skinId, string name, int price)
    {
        this.id = id;
        this.skinId = skinId;
        this.name = name;
        this.price = price;
    }
}
