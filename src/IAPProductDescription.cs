/*
 * A shop product that can describe what it gives, e.g. "x 3000".
 */
public interface IAPProductDescription
{
    string Description();
}
