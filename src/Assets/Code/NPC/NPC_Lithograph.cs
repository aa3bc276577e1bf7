/*
 * Shows one caption for a picture chosen by State, a public value that this code never changes.
 * The box is always drawn. Values 1 to 8 pick the caption, with 8 giving an empty label, and any
 * other value leaves the box without text. OnClick returns false, so one click closes it.
 */
using UnityEngine;

public class NPC_Lithograph : NPCDialogScript
{
	/// <summary>
	/// Only values 1 to 8 produce a label.
	/// </summary>
	public int State;

	public override bool RenderGUI (GameUIScript s)
	{
		Rect r = s.GetBoxRect ();

		GUI.Box (r, "", s.BoxGUIStyle);
       
		switch (State) {
		
			case 1:
				GUI.Label (s.Get3LineRect(), "A picture of my grandmother.", s.LabelGUIStyle);
				break;

			case 2:
				GUI.Label (s.Get3LineRect(), "Grandfather is a minister of the Great Church of Breda. He always comes to preach in Zundert at Christmas.", s.LabelGUIStyle);
				break;

			case 3:
				GUI.Label (s.Get3LineRect(), "Uncle Cent works in the Art trade, maybe I'll work with him one day...", s.LabelGUIStyle);
				break;

			case 4:
				GUI.Label (s.Get3LineRect(), "Uncle Cent, father's favourite brother, and his wife Cornelia.", s.LabelGUIStyle);
				break;

			case 5:
				GUI.Label (s.Get3LineRect(), "A picture of my mother, Anna.", s.LabelGUIStyle);
				break;

			case 6:
				GUI.Label (s.Get3LineRect(), "My Favourtie brother, Theo.", s.LabelGUIStyle);
				break;

			case 7:
				GUI.Label (s.Get3LineRect(), "One of the lithographs my uncle  sent my father.", s.LabelGUIStyle);
				break;

			case 8:
				GUI.Label (s.Get3LineRect(), "", s.LabelGUIStyle);
				break; 
		}
		return true;
	}

	public override bool OnClick (GameUIScript s)
	{
		return false;
	}
}
