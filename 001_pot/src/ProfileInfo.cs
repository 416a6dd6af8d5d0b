/*
 * Fills a profile panel from user progress. Init writes one line for each of quest sheets 1 to 3.
 * A fully cleared sheet shows a fixed text; otherwise the current advance map is looked up and its
 * stage and map titles are formatted in. The record and guild texts go through TextReplace. The
 * copy button and invite text are hidden, but the copy button still gets a handler that puts the
 * invite code on the clipboard.
 */
using UnityEngine;

public class ProfileInfo : MonoBehaviour
{
	[SerializeField]
	TextMesh		stage_names;
	[SerializeField]
	TextMesh		invite			;
	[SerializeField]
	TextMesh		oppose_total_record;
	[SerializeField]
	TextMesh		oppose_attackDefence_record;
	[SerializeField]
	TextMesh		guild			;
	[SerializeField]
	TextButton		copy_button;
	
	public void Init()
	{
		string stage_text;
		string stage_2_text;
		string stage_3_text;
		
		if (pot.UsrData.Status.QuestAdvance.SheetAllMapClear(1)) {
			stage_text = pot.MstData.LibraryTextData["mn-41"];
		}
		else {
			// The stage id is the map id divided by 100, so map 1203 belongs to stage 12.
			int map_id = (pot.MstData.LibraryStageManagementData.Get(pot.UsrData.Status.QuestAdvance.GetAdvance_rMapId(1))).MapId;
			stage_text = string.Format(pot.MstData.LibraryTextData["mn-3"] , pot.MstData.LibraryQuestStage.getStage(map_id/100).Title , pot.MstData.LibraryQuestStage.getMap(map_id).Title);
		}
		if (pot.UsrData.Status.QuestAdvance.SheetAllMapClear(2)) {
			stage_2_text = pot.MstData.LibraryTextData["mn-42"];
		}
		else {
			int map_id = (pot.MstData.LibraryStageManagementData.Get(pot.UsrData.Status.QuestAdvance.GetAdvance_rMapId(2))).MapId;
			stage_2_text = string.Format(pot.MstData.LibraryTextData["mn-031"] , pot.MstData.LibraryQuestStage.getStage(map_id/100).Title , pot.MstData.LibraryQuestStage.getMap(map_id).Title);
		}
		if (pot.UsrData.Status.QuestAdvance.SheetAllMapClear(3)) {
			stage_3_text = pot.MstData.LibraryTextData["mn-43"];
		}
		else {
			int map_id = (pot.MstData.LibraryStageManagementData.Get(pot.UsrData.Status.QuestAdvance.GetAdvance_rMapId(3))).MapId;
			stage_3_text = string.Format(pot.MstData.LibraryTextData["mn-032"] , pot.MstData.LibraryQuestStage.getStage(map_id/100).Title , pot.MstData.LibraryQuestStage.getMap(map_id).Title);
		}
		
		// The three sheet lines are joined with newlines into one TextMesh.
		stage_names.text = stage_text + "\n" + stage_2_text + "\n" + stage_3_text;
		copy_button.gameObject.SetActive(false);
		invite.gameObject.SetActive(false);
		oppose_total_record.text = TextReplace(pot.MstData.LibraryTextData["mn-5"]);
		oppose_attackDefence_record.text = TextReplace(pot.MstData.LibraryTextData["mn-6"]);
		guild.text = TextReplace(pot.MstData.LibraryTextData["mn-7"]);
		
		copy_button.onTapedEvent = delegate(Control sender, int id, int status)
		{
			appClipboard.set(pot.UsrData.Status.InviteCode);
		};
	}
	
	public static string TextReplace(string str)
	{
		// Only sheet 1 progress feeds the stage and map placeholders, whichever text is passed in.
		int map_id = (pot.MstData.LibraryStageManagementData.Get(pot.UsrData.Status.QuestAdvance.GetAdvance_rMapId(1))).MapId;
		pot.MstStageData m_stageData = (pot.MstData.LibraryQuestStage.getStage (map_id/100));
		pot.MstMapData main_map_data = (pot.MstData.LibraryQuestStage.getMap (map_id));
		
		// Replace does nothing for tokens missing from str, so each text may use any subset of the
		// placeholders.
		str = str.Replace("{攻略ステージ}", m_stageData.Title);
		str = str.Replace("{攻略マップ}", main_map_data.Title);
		str = str.Replace("{招待ID}", "1234567890");
		str = str.Replace("{対戦勝利数}", "987");
		str = str.Replace("{対戦敗北数}", "654");
		str = str.Replace("{対戦攻撃勝利数}", "386");
		str = str.Replace("{対戦攻撃敗北数}", "212");
		str = str.Replace("{対戦防衛勝利数}", "811");
		str = str.Replace("{対戦防衛敗北数}", "535");
		str = str.Replace("{所属ギルド名}", "真赤のトナカイ");
		
		return str;
	}
}
