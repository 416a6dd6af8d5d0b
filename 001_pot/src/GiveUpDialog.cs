/*
 * Fills a give-up dialog's four labels from library text keys and shows how many of the given item
 * containers are of each kind.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class GiveUpDialog : CommonDialog {
	
	[SerializeField]
	public TextMesh GiveUp_title_label;
	[SerializeField]
	public TextMesh GiveUp_reward_label;
	[SerializeField]
	public TextMesh GiveUp_text_label;
	[SerializeField]
	public TextMesh GiveUp_text_label2;
    
    
    [SerializeField]
    public List<TextMesh> box_text = new List<TextMesh>();
    
    public static GiveUpDialog show(GameObject prefab, List<UsrItemContainer> items){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        GiveUpDialog dlg = obj.GetComponent<GiveUpDialog>();
        
        dlg.GiveUp_title_label.text = MstData.LibraryTextData["dt4201t"];
		dlg.GiveUp_reward_label.text = MstData.LibraryTextData["dt4201"];
		dlg.GiveUp_text_label.text = MstData.LibraryTextData["dt4202"];
		dlg.GiveUp_text_label2.text = MstData.LibraryTextData["dt4203"];
        
        dlg.setItems(items);
        
        return dlg;
    }
    
    public void setItems(List<UsrItemContainer> items){
		// Slots 0 to 3 count wood, bronze, silver and gold. Null items and other kinds are not
		// counted.
		int[] num = new int[4];     //! 宝箱の種類分
		for(int i = 0; i < num.Length; ++i){
			num[i] = 0;
		}
		
		foreach(var it in items) {
			if(it == null){
				continue;
			}
			
			switch (it.containerKind) {
			case ContainerKind.wood:
				num[0]++;
				break;
			case ContainerKind.bronze:
				num[1]++;
				break;
			case ContainerKind.silver:
				num[2]++;
				break;
			case ContainerKind.gold:
				num[3]++;
				break;
			default:
				break;
			}
		}
		
		// box_text needs at least four entries. E.g. items wood, gold and gold produce "1", "0",
		// "0" and "2".
		for(int i = 0; i < num.Length; ++i){
			box_text[i].text = num[i].ToString();
		}
    }
}
