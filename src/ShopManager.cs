/*
 * Runs a customisation shop scene from events raised by a RiderSelectionPanel. Changing category
 * swaps which preview model is shown, buying a cell spends money and records the unlock, and
 * selecting a cell applies a texture to the player's materials. Each handler reads the panel's
 * current category and season when the event arrives. Purchases and selections both use the cell's
 * Index to address the unlock arrays and texture lists. Handlers are attached in Awake and
 * detached in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopManager : MonoBehaviour {
    [SerializeField]
    private RiderSelectionPanel riderSelectionPanel;

    [SerializeField]
    private GameObject rider_Summer;

    [SerializeField]
    private GameObject rider_Winter;

    [SerializeField]
    private GameObject motorBike;

    private void Awake() {
        riderSelectionPanel.OnCategoryChange += OnCategoryChanged;
        riderSelectionPanel.OnItemPurchase += OnItemPurchased;
        riderSelectionPanel.OnItemSelect += OnItemSelected;

        // This direct call shows the right preview before any category change event fires.
        OnCategoryChanged(
            riderSelectionPanel.CurrentCustomizableCategory,
            riderSelectionPanel.CurrentSeason
        );
    }

    private void OnDestroy() {
        // Unity's overloaded null check also skips a panel that has already been destroyed.
        if (riderSelectionPanel != null) {
            riderSelectionPanel.OnCategoryChange -= OnCategoryChanged;
            riderSelectionPanel.OnItemPurchase -= OnItemPurchased;
            riderSelectionPanel.OnItemSelect -= OnItemSelected;
        }
    }

    public void OnBackButtonPressed() {
        SceneManager.LoadScene("MainMenu");
    }

    private void OnCategoryChanged(
        CustomizableCategory category,
        Season season
    ) {
        // For helmets and clothes, only the rider matching the season is shown, so a season other
        // than Summer or Winter hides both riders. Categories outside these cases leave every
        // model as it was.
        switch (category) {
            case CustomizableCategory.Helmet:
            case CustomizableCategory.Clothes:
                rider_Summer.SetActive(season == Season.Summer);
                rider_Winter.SetActive(season == Season.Winter);
                motorBike.SetActive(false);
                break;
            case CustomizableCategory.Motorbike:
                rider_Summer.SetActive(false);
                rider_Winter.SetActive(false);
                motorBike.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// The unlock array depends on the category and, for helmets and clothes, on the season. A
    /// category not listed leaves the array null, so the indexing below throws.
    /// </summary>
    private void OnItemPurchased(RiderSelectionCell purchasedCell) {
        int[] unlocked = null;
        switch (riderSelectionPanel.CurrentCustomizableCategory) {
            case CustomizableCategory.Helmet: {
                    unlocked = riderSelectionPanel.CurrentSeason == Season.Summer
                        ? Unlockables.unlockedSummerHelmets
                        : Unlockables.unlockedWinterHelmets;
                    break;
                }
            case CustomizableCategory.Clothes: {
                    unlocked = riderSelectionPanel.CurrentSeason == Season.Summer
                        ? Unlockables.unlockedSummerClothes
                        : Unlockables.unlockedWinterClothes;
                    break;
                }
            case CustomizableCategory.Motorbike: {
                    {
                        unlocked = Unlockables.unlockedMotorbikes;
                        break;

                    }
                }
        }

        // The price grows by 200 per position: index 0 is free and index 3 costs 600.
        int price = purchasedCell.Index * 200;
        // The purchase is skipped without feedback when the item is already unlocked (1) or money
        // is short. The cell is changed only after the unlock is saved.
        if (unlocked[purchasedCell.Index] == 0 && Money.CurrentValue >= price)
        {
            Money.CurrentValue -= price;
            unlocked[purchasedCell.Index] = 1;
            Unlockables.Save();
            purchasedCell.IsInteractable = true;
            purchasedCell.IsLocked = false;
            purchasedCell.IsPriceEnabled = false;
        }
    }

    private void OnItemSelected(RiderSelectionCell selectedCell) {
        // Helmets and clothes of the same season both take their texture from one per-season list
        // at the cell's index, so Index must be in range for that list.
        var materials = GameManager.Instance.MaterialManager.PlayerMaterials;
        switch (riderSelectionPanel.CurrentCustomizableCategory) {
            case CustomizableCategory.Helmet: {
                    if (riderSelectionPanel.CurrentSeason == Season.Summer) {
                        materials.SetSummerHelmet(
                            GameManager.Instance.MaterialManager
                                .summerRiderTextures[selectedCell.Index]
                        );
                    }
                    else {
                        materials.SetWinterHelmet(
                            GameManager.Instance.MaterialManager
                                .winterRiderTextures[selectedCell.Index]
                        );
                    }

                    break;
                }

            case CustomizableCategory.Clothes: {
                    if (riderSelectionPanel.CurrentSeason == Season.Summer) {
                        materials.SetSummerClothes(
                            GameManager.Instance.MaterialManager
                                .summerRiderTextures[selectedCell.Index]
                        );
                    }
                    else {
                        materials.SetWinterClothes(
                            GameManager.Instance.MaterialManager
                                .winterRiderTextures[selectedCell.Index]
                        );
                    }

                    break;
                }

            case CustomizableCategory.Motorbike: {
                    materials.SetMotorbikeTexture(
                        GameManager.Instance.MaterialManager
                            .motorbikeTextures[selectedCell.Index]
                    );
                    break;
                }
        }
    }
}
