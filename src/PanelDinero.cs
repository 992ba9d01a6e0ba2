using UnityEngine;
using UnityEngine.UI;

public class PanelDinero : MonoBehaviour
{
public GameObject textoDinero;

/// <summary>
/// Subscribing in OnEnable and unsubscribing in OnDisable keeps a hidden panel from receiving
/// updates, so OnEnable shows the value it missed; Start fills in the initial value.
/// </summary>
void OnEnable()
{
Money.OnMoneyChange += OnMoneyChanged;
OnMoneyChanged(Money.CurrentValue);
}

void OnDisable()
{
Money.OnMoneyChange -= OnMoneyChanged;
}

void Start () 
{
	OnMoneyChanged(Money.CurrentValue);
}

void OnMoneyChanged(int money)
{
	textoDinero.GetComponent<Text>().text= money.ToString();
}
}
