/*
 * Runs the customization panel, which shows one category of rider items at a time: helmets, suits
 * or motorbikes, with helmets and suits split into summer and winter sets. Category and season
 * buttons both go through Refresh. Refresh stores the new pair, raises OnCategoryChange, restyles
 * the category and season buttons, and fills each cell's icon and lock state from the matching
 * icon list and Unlockables array. Cell presses are only relayed outward as OnItemSelect and
 * OnItemPurchase, and the current index fields are reset to 0 on enable and at Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RiderSelectionPanel : MonoBehaviour
{
    [HideInInspector]
    public int currentClothesIndex = 0;

    [HideInInspector]
    public int currentHelmetIndex = 0;

    [HideInInspector]
    public int currentMotorbikeIndex = 0;

    [Header("Icon definition")]
    [SerializeField]
    private List<Sprite> motorbikeIcons;

    [SerializeField]
    private List<Sprite> summerClothesIcons;

    [SerializeField]
    private List<Sprite> winterClothesIcons;

    [SerializeField]
    private List<Sprite> summerHelmetIcons;

    [SerializeField]
    private List<Sprite> winterHelmetIcons;

    [Header("Interface elements")]
    [SerializeField]
    private Text categoryHeader;

    [SerializeField]
    private Image helmetCategoryButtonImage;

    [SerializeField]
    private Image clothesCategoryButtonImage;

    [SerializeField]
    private Image motorbikeCategoryButtonImage;

    [SerializeField]
    private Sprite disabledCategoryButtonSprite;

    [SerializeField]
    private Sprite enabledCategoryButtonSprite;

    [SerializeField]
    private GameObject seasonButtonsGroup;

    [SerializeField]
    private Button summerButton;

    [SerializeField]
    private Button winterButton;

    [Header("Cells")]
    [SerializeField]
    private RiderSelectionCell[] riderSelectionCells;

    /// <summary>
    /// Holds the last category and season passed to Refresh; each category or season button changes
    /// one of them and keeps the other.
    /// </summary>
    private CustomizableCategory currentCustomizableCategory;
    private Season currentSeason;

    public CustomizableCategory CurrentCustomizableCategory
    {
        get
        {
            return this.currentCustomizableCategory;
        }
    }

    public Season CurrentSeason
    {
        get
        {
            return this.currentSeason;
        }
    }

    /// <summary>
    /// Raised at the start of every Refresh, after the new pair is stored, so subscribers that read
    /// CurrentCustomizableCategory or CurrentSeason already see the new values.
    /// </summary>
    public event Action<CustomizableCategory, Season> OnCategoryChange = delegate { };
    public event Action<RiderSelectionCell> OnItemPurchase = delegate { };
    public event Action<RiderSelectionCell> OnItemSelect = delegate { };

    private void Awake()
    {
        for(int i = 0; i < this.riderSelectionCells.Length; i++)
        {
            // Each cell gets its array position as Index and a display price of i times 200, so
            // cell 0 shows 0 and cell 3 shows 600. The cells' own events are then routed into this
            // panel's events.
            this.riderSelectionCells[i].Index = i;
            this.riderSelectionCells[i].Price = string.Format("{0}", i * 200);
            this.riderSelectionCells[i].OnPress += this.OnCellPressed;
            this.riderSelectionCells[i].OnPurchaseButtonPress += this.OnCellPurchaseButtonPressed;
        }
        // Opens on summer helmets, which also raises OnCategoryChange during Awake.
        this.Refresh(CustomizableCategory.Helmet, Season.Summer);
    }

    private void OnEnable ()
    {
		this.currentHelmetIndex = 0;
		this.currentClothesIndex = 0;
		this.currentMotorbikeIndex = 0;
	}

	private void Start ()
	{
		this.currentHelmetIndex = 0;
		this.currentClothesIndex = 0;
		this.currentMotorbikeIndex = 0;
    }

    public void OnCustomizableCategoryButtonPressed_Helmet()
    {
        this.ManageCustomizableCategoryButtonPress(CustomizableCategory.Helmet);
    }

    public void OnCustomizableCategoryButtonPressed_Clothes()
    {
        this.ManageCustomizableCategoryButtonPress(CustomizableCategory.Clothes);
    }

    public void OnCustomizableCategoryButtonPressed_Motorbike()
    {
        this.ManageCustomizableCategoryButtonPress(CustomizableCategory.Motorbike);
    }

    public void OnSummerButtonPressed()
    {
        this.ManageSeasonButtonPress(Season.Summer);
    }

    public void OnWinterButtonPressed()
    {
        this.ManageSeasonButtonPress(Season.Winter);
    }

    private void ManageCustomizableCategoryButtonPress(CustomizableCategory customizableCategory)
    {
        // Pressing the category that is already active still runs Refresh and raises the event
        // again.
        this.Refresh(customizableCategory, this.currentSeason);
    }

    private void ManageSeasonButtonPress(Season season)
    {
        this.Refresh(this.currentCustomizableCategory ,season);
    }

    private void OnCellPressed(RiderSelectionCell pressedCell)
    {
        this.OnItemSelect(pressedCell);
    }

    private void OnCellPurchaseButtonPressed(RiderSelectionCell pressedCell)
    {
        this.OnItemPurchase(pressedCell);
    }

    private void Refresh(CustomizableCategory customizableCategory, Season season)
    {
        this.currentCustomizableCategory = customizableCategory;
        this.currentSeason = season;

        this.OnCategoryChange(customizableCategory, season);

        // Update buttons sprites
        this.helmetCategoryButtonImage.sprite = (customizableCategory == CustomizableCategory.Helmet) ? this.enabledCategoryButtonSprite : this.disabledCategoryButtonSprite;
        this.clothesCategoryButtonImage.sprite = (customizableCategory == CustomizableCategory.Clothes) ? this.enabledCategoryButtonSprite : this.disabledCategoryButtonSprite;
        this.motorbikeCategoryButtonImage.sprite = (customizableCategory == CustomizableCategory.Motorbike) ? this.enabledCategoryButtonSprite : this.disabledCategoryButtonSprite;
        // Motorbikes have no seasons, so the season buttons are hidden for them while the stored
        // season is kept for the next helmet or suit view.
        this.seasonButtonsGroup.SetActive(customizableCategory != CustomizableCategory.Motorbike);
        // The button for the active season is disabled, so only the other season can be picked.
        this.summerButton.interactable = (season != Season.Summer);
        this.winterButton.interactable = (season != Season.Winter);

        List<Sprite> spriteList = null;
        int[] unlockables = null;
        switch (customizableCategory)
        {
            case CustomizableCategory.Helmet:
                this.categoryHeader.text = "Helmet";
                spriteList = (season == Season.Summer) ? this.summerHelmetIcons : this.winterHelmetIcons;
                unlockables = (season == Season.Summer) ? Unlockables.unlockedSummerHelmets : Unlockables.unlockedWinterHelmets;
                break;
            case CustomizableCategory.Clothes:
                this.categoryHeader.text = "Suit";
                spriteList = (season == Season.Summer) ? this.summerClothesIcons : this.winterClothesIcons;
                unlockables = (season == Season.Summer) ? Unlockables.unlockedSummerClothes : Unlockables.unlockedWinterClothes;
                break;
            case CustomizableCategory.Motorbike:
                this.categoryHeader.text = "Motorbike";
                spriteList = this.motorbikeIcons;
                unlockables = Unlockables.unlockedMotorbikes;
                break;
        }

        // Both stay null if the category matches no case or if an assigned list or array is null;
        // the cells then keep their previous contents.
        if(spriteList == null || unlockables == null)
        {
            return;
        }

        // Update cell contents
        for(int i = 0; i < this.riderSelectionCells.Length; i++)
        {
            // Cells past the end of the icon list are skipped and keep whatever an earlier Refresh
            // put in them. The Unlockables array is indexed by the same i, so it needs an entry
            // for every cell that has an icon.
            if(i >= spriteList.Count)
            {
                continue;
            }

            this.riderSelectionCells[i].Icon = spriteList[i];
            // An entry of 0 means locked: the lock overlay and price show and the cell can't be
            // selected. Any positive value unlocks the cell, and a negative one leaves it neither
            // locked nor selectable.
            this.riderSelectionCells[i].IsLocked = (unlockables[i] == 0);
            this.riderSelectionCells[i].IsInteractable = (unlockables[i] > 0);
            this.riderSelectionCells[i].IsPriceEnabled = (unlockables[i] == 0);
        }
    }
} // class RiderSelectionPanel
