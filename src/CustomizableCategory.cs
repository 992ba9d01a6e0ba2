/// <summary>
/// The gear a rider selection or shop cell customises.
/// </summary>
public enum CustomizableCategory
{
    Helmet,
    Clothes,
    Motorbike
}
