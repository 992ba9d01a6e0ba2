/*
 * Wraps one selectable item slot in the rider selection UI. Its properties map straight onto the
 * cell's icon, button, lock overlay and optional price widgets. Awake forwards clicks on the main
 * button and on the price button as OnPress and OnPurchaseButtonPress, each carrying the cell
 * itself. Index is left for the owner to assign.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class RiderSelectionCell : MonoBehaviour
{
    [SerializeField]
    private Button button;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private GameObject lockImage;

    [SerializeField]
    private Button priceButton;

    [SerializeField]
    private GameObject priceGroup;

    [SerializeField]
    private Text priceText;

    public Sprite Icon
    {
        get
        {
            return this.icon.sprite;
        }
        set
        {
            this.icon.sprite = value;
        }
    }

    public int Index { get; set; }

    public bool IsInteractable
    {
        get
        {
            return this.button.interactable;
        }
        set
        {
            this.button.interactable = value;
        }
    }

    /// <summary>
    /// The lock state is read back from the lock overlay's own activeSelf, so no separate field
    /// holds it.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            return this.lockImage.activeSelf;
        }
        set
        {
            this.lockImage.SetActive(value);
        }
    }

    /// <summary>
    /// The price group and price text are optional: with none assigned, the getters report false
    /// and an empty string and the setters do nothing.
    /// </summary>
    public bool IsPriceEnabled
    {
        get
        {
            return this.priceGroup != null && this.priceGroup.activeSelf;
        }
        set
        {
            if(this.priceGroup != null)
            {
                this.priceGroup.SetActive(value);
            }
        }
    }

    public string Price
    {
        get
        {
            return this.priceText != null ? this.priceText.text : string.Empty;
        }
        set
        {
            if(this.priceText != null)
            {
                this.priceText.text = value;
            }
        }
    }

    /// <summary>
    /// Both events start with an empty delegate, so raising them needs no null check even when
    /// nothing has subscribed.
    /// </summary>
    public event Action<RiderSelectionCell> OnPress = delegate { };
    public event Action<RiderSelectionCell> OnPurchaseButtonPress = delegate { };

    private void Awake()
    {
        this.button.onClick.AddListener(this.OnClicked);
        if(this.priceButton != null)
        {
            this.priceButton.onClick.AddListener(this.OnPriceButtonClicked);
        }
    }

    private void OnClicked()
    {
        this.OnPress(this);
    }

    private void OnPriceButtonClicked()
    {
        this.OnPurchaseButtonPress(this);
    }
} // class RiderSelectionCell
