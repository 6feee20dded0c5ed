/*
 * Holds tutorial tip texts and tool-tip entries, rewrites each one through gm.Language_Changer in
 * Start, then shows the entry chosen by tip_num either as a pop-up or as an image-and-text
 * message.
 */
using UnityEngine;

public class TutorialMessage : MonoBehaviour
{
	// Message list
    public string[] tip;

    public Tool_Tip[] data_tool_tip;

    //
    // Member Variables
    //
    private int _tip_num = 0;

    private GameManager gm
	{
		get{
			return GameManager.instance;
		}
	}

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < tip.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_tip, i, ref tip[i]);
        }

        // Bounded by ld_tool_tip's count, so data_tool_tip must have at least that many entries.
        for (int i = 0; i < gm.ep.ld_tool_tip.Count; i++)
        {
            gm.Language_Changer(gm.ep.ld_tool_tip, i, ref data_tool_tip[i].tip);
        }

    }

    public int tip_num
    {
        get{ return _tip_num;}
        set{ this._tip_num = value; }
    }

    public void Active_Tip_Box()
    {
		gm.mm.Pop_Message(tip[tip_num]);
    }

    public void Active_Tool_Tip()
    {
        gm.mm.Message(data_tool_tip[tip_num].img_path, data_tool_tip[tip_num].tip);
    }
}
