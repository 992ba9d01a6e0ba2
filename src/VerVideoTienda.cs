/*
 * Shop version of the rewarded video button. A reward tagged "ShopMoney" adds 100 to Money and
 * then calls BotonInicio on the cached PanelTituloTienda script.
 */
using UnityEngine;

public class VerVideoTienda : MonoBehaviour
{
    public GameObject panelTituloTienda, panelPlus, piloto, moto;

    private PanelTituloTienda panelTituloTiendaScript;

    void OnDisable()
    {
        // As in VerVideo, the Ads service can be torn down before this object.
        if (WelbeVo.PriledexUnit.Instance != null &&
            WelbeVo.PriledexUnit.Ads != null)
        {
            WelbeVo.PriledexUnit.Ads.OnRewardObtain -= OnRewardObtained;
        }
    }

    private void OnEnable()
    {
        WelbeVo.PriledexUnit.Ads.OnRewardObtain += OnRewardObtained;
    }
    private void Start()
    {
        // panelTituloTienda must carry a PanelTituloTienda component.
        panelTituloTiendaScript = panelTituloTienda.GetComponent<PanelTituloTienda>();
    }

    public void BotonVerVideo()
    {
        WelbeVo.PriledexUnit.Ads.ShowRewardedVideo("ShopMoney");
    }

    private void OnRewardObtained(string rewardIdentifier)
    {
        // The two video scripts use different identifiers, so a "Money" reward raised for VerVideo
        // does not trigger this panel.
        if (rewardIdentifier == "ShopMoney")
        {
            Money.CurrentValue += 100;
            panelTituloTiendaScript.BotonInicio();
        }
    }
}
