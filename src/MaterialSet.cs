/*
 * Groups the materials of one bike-and-rider set, so a caller can tint them all with SetColor or
 * give one group a new main texture. Each method walks its whole array, so every renderer sharing
 * those materials changes at once.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialSet
{
    /// <summary>
    /// All five arrays are set in the Inspector. Array.ForEach throws on a null array, so each one
    /// must be assigned. An empty array is simply skipped.
    /// </summary>
    [SerializeField] private Material[] motorbikeMaterials;
    [SerializeField] private Material[] regularRiderClothesMaterials;
    [SerializeField] private Material[] regularRiderHelmetMaterials;
    [SerializeField] private Material[] snowRiderClothesMaterials;
    [SerializeField] private Material[] snowRiderHelmetMaterials;

    /// <summary>
    /// Tints all five groups the same color, including both rider variants, whichever one is
    /// showing.
    /// </summary>
    public void SetColor(Color color)
    {
        Array.ForEach(motorbikeMaterials, (material) => material.color = color);
        Array.ForEach(regularRiderClothesMaterials, (material) => material.color = color);
        Array.ForEach(regularRiderHelmetMaterials, (material) => material.color = color);
        Array.ForEach(snowRiderClothesMaterials, (material) => material.color = color);
        Array.ForEach(snowRiderHelmetMaterials, (material) => material.color = color);
    }

    /// <summary>
    /// Each texture setter changes only its own group. A null texture clears that group's main
    /// texture.
    /// </summary>
    public void SetMotorbikeTexture(Texture2D texture2D)
    {
        Array.ForEach(motorbikeMaterials, (material) => material.mainTexture = texture2D);
    }

    public void SetSummerClothes(Texture2D texture2D)
    {
        Array.ForEach(regularRiderClothesMaterials, (material) => material.mainTexture = texture2D);
    }

    public void SetSummerHelmet(Texture2D texture2D)
    {
        Array.ForEach(regularRiderHelmetMaterials, (material) => material.mainTexture = texture2D);
    }

    public void SetWinterClothes(Texture2D texture2D)
    {
        Array.ForEach(snowRiderClothesMaterials, (material) => material.mainTexture = texture2D);
    }

    public void SetWinterHelmet(Texture2D texture2D)
    {
        Array.ForEach(snowRiderHelmetMaterials, (material) => material.mainTexture = texture2D);
    }
}
