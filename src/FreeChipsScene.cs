/*
 * Sets up the free chips screen. After the base setup adds the fade panel, it loads two textures
 * chosen by the resolution suffix and records the scene name. Button handlers open the bonus card
 * or scratch ticket panels through inherited helpers.
 */
using UnityEngine;

public class FreeChipsScene : BasicScene
{
	public UITexture bgTexture;
	public UITexture bonusCardsTex;
	public UIPanel backgroundPanel;
    

    protected override void Awake()
    {
        base.Awake();
		
		string suffix = GameParams.Instance.resolutionSuffix;
    		
		if(bgTexture != null)
		{
			// If no resource matches this name plus suffix, the texture keeps its current
			// material.
			Texture2D tex = (Texture2D)Resources.Load("Textures/skin-bg"+suffix, typeof(Texture2D));
			if(tex != null)
			{
				bgTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				bgTexture.material.mainTexture = tex;
			}
		}
		if(bonusCardsTex != null)
		{
			Texture2D tex = (Texture2D)Resources.Load("Textures/bonus-card-panel"+suffix, typeof(Texture2D));
			if(tex != null)
			{
				bonusCardsTex.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				bonusCardsTex.material.mainTexture = tex;
			}
		}
		
        // BasicScene.Start runs after this Awake, so _prevSceneName also becomes "FreeChips".
        GameParams.Instance.CurrentSceneName = "FreeChips";
    }
	
	void OnEnable()
	{
		if(backgroundPanel != null)
		{
			NGUITools.SetActive(backgroundPanel.gameObject, true);
		}
	}
	
	void OnClickBonusCards()
	{
		OnBonusCards();
	}
	
	void OnClickClaim()
	{
		double prize = GameParams.Instance.ScratchPrize;
		// A zero or negative prize opens no ticket panel.
		if(prize > 0)
			OnScratchTicket(prize);
	}
}
