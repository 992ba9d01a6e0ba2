/*
 * Holds texture arrays and three serialized MaterialSet groups, for the player, for foes and for
 * level-four foes. Awake tints only the player set dark grey, and UseDarkColor and UseLightColor
 * switch it between that grey and white.
 */
using UnityEngine;

public class MaterialManager : MonoBehaviour
{
    /// <summary>
    /// 191 out of 255 comes to about 0.75 per channel, giving a light grey tint on the player
    /// materials.
    /// </summary>
    private static readonly Color darkColor = new Color32(191, 191, 191, 255);
    private static readonly Color lightColor = Color.white;

    [Header("Textures")]
    public Texture2D[] motorbikeTextures;
    public Texture2D[] summerRiderTextures;
    public Texture2D[] winterRiderTextures;

    [Header("Materials")]
    [SerializeField] private MaterialSet playerMaterials;
    [SerializeField] private MaterialSet foeMaterials;
    [SerializeField] private MaterialSet levelFourFoeMaterials;

    public MaterialSet PlayerMaterials => playerMaterials;
    public MaterialSet FoeMaterials => foeMaterials;
    public MaterialSet LevelFourFoeMaterials => levelFourFoeMaterials;

    private void Awake()
    {
        UseDarkColor();
    }

    public void UseDarkColor()
    {
        SetPlayerMaterialColor(darkColor);
    }

    public void UseLightColor()
    {
        SetPlayerMaterialColor(lightColor);
    }

    /// <summary>
    /// Color arguments pass through Color32 here, so each channel is rounded to a step between 0
    /// and 255 before MaterialSet gets it.
    /// </summary>
    private void SetPlayerMaterialColor(Color32 materialColor)
    {
        playerMaterials.SetColor(materialColor);
    }
}
