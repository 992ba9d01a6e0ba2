/// <summary>
/// Summer gear is the regular rider's, winter gear the snow rider's.
/// </summary>
public enum Season
{
    Summer,
    Winter
}
