/*
 * Fills a store entry's texts from its product id. The optional bonus line comes from
 * ProductIds.BONUS. The quantity line comes from ProductIds.VALUES, or for packs from the
 * "cherries", "melons" and "turbos" entries of ProductIds.PACKS_VALUES.
 */
using UnityEngine;
using System.Collections;

public class FruitsBuyQuantity : MonoBehaviour {
	
	
	/// <summary>
	/// Must match one of the ids handled in Start's switch, or the quantity text keeps its authored
	/// value.
	/// </summary>
	public string id;
	
	// Text
	public CCText fruitsQuantityText;
	public CCText description;
	

	// Use this for initialization
	void Start () {
	
		fruitsQuantityText.Font = FontLocalizer.getFont();
		fruitsQuantityText.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
		
		// With no bonus entry the description is left as it is. A bonus of zero or less hides the
		// description.
		if(ProductIds.BONUS[id] != null)
		{
			if ((int)ProductIds.BONUS[id] > 0)
			{
				description.Font = FontLocalizer.getFont();
				description.renderer.materials = new Material[] { FontLocalizer.getSmooth() };
				description.Text = Localizer.getString("buyFruits_bonus", new string[] { Utils.intToString((int) ProductIds.BONUS[id])} );
			}
			else
			{
				description.gameObject.SetActive(false);
			}
		}
		
		switch(id)
		{
		case "cherries1":
			case "cherries2":
		case "cherries3":
		case "cherries4":
			fruitsQuantityText.Text = Localizer.getString("buyFruits_cherries", new string[] { Utils.intToString((int) ProductIds.VALUES[id])} );
			break;
		case "melons1":
		case "melons2":
		case "melons3":
			case "melons4":
			fruitsQuantityText.Text = Localizer.getString("buyFruits_melons", new string[] { Utils.intToString((int) ProductIds.VALUES[id])} );
			break;
		case "pack1":
		case "pack2":
		case "pack3":
			// Each pack entry must be a Hashtable holding int values under the three keys that the
			// casts below read.
			Hashtable pack = (Hashtable) ProductIds.PACKS_VALUES[id];
			string cherries = Utils.intToString((int) pack["cherries"]);
			string melons = Utils.intToString((int) pack["melons"]);
			string turbos = Utils.intToString((int) pack["turbos"]);
			fruitsQuantityText.Text = Localizer.getString("buyFruits_pack", new string[] { cherries, melons, turbos });
			break;
		}
	}
}
