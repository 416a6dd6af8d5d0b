/*
 * Holds the device-side settings as plain fields behind get/set properties, loaded by loadJson and
 * written back by toJson under the same keys. The no-argument constructor keeps the field
 * initialisers as they are, and the JSON constructor starts from those same values before loadJson
 * reads over them. The quest choices live in a nested UsrLibraryQuestPlayData whose own array is
 * embedded under quest_play.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	/// <summary>
	/// What the device keeps for itself: where the tutorial is, the sound volumes, the sort
	/// orders of the unit lists and the quests last chosen. A new install starts the tutorial
	/// from step 0 with its first run.
	/// </summary>
	public class UsrLocalSettings
	{
		//	チュートリアル中						tutorial
		private bool is_tutorial = true;
		//	チュートリアルの段階					tutorial_step, tutorial_step2, tutorial_sub_step
		private int tutorial_step;
		private int tutorial_step2;
		private int tutorial_sub_step;
		//	初回のチュートリアルか（0:見直し）		tutorial_first
		private int tutorial_first = 1;
		//	音量								bgm_volume, se_volume, voice_volume
		private float bgm_volume = 1.0f;
		private float se_volume = 1.0f;
		private float voice_volume = 1.0f;
		//	並び順								card_sort_mode, book_sort_mode
		private SortDialog.eResult card_sort_mode;
		private SortDialog.eResult book_sort_mode;
		//	最後に選んだクエスト					quest_play
		private UsrLibraryQuestPlayData quest_play_data = new UsrLibraryQuestPlayData();

		/// <summary>
		/// Every volume starts at 1.0, and both sort modes at the enum's zero value.
		/// </summary>
		public UsrLocalSettings()
		{
		}

		public UsrLocalSettings(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public bool isTutorial
		{
			get { return is_tutorial; }
			set { is_tutorial = value; }
		}

		public int TutorialStep
		{
			get { return tutorial_step; }
			set { tutorial_step = value; }
		}

		public int TutorialStep2
		{
			get { return tutorial_step2; }
			set { tutorial_step2 = value; }
		}

		public int TutorialSubStep
		{
			get { return tutorial_sub_step; }
			set { tutorial_sub_step = value; }
		}

		public int TutorialFirst
		{
			get { return tutorial_first; }
			set { tutorial_first = value; }
		}

		public float SoundnBgmVolume
		{
			get { return bgm_volume; }
			set { bgm_volume = value; }
		}

		public float SoundSeVolume
		{
			get { return se_volume; }
			set { se_volume = value; }
		}

		public float SoundVoiceVolume
		{
			get { return voice_volume; }
			set { voice_volume = value; }
		}

		public SortDialog.eResult UsrCardSortMode
		{
			get { return card_sort_mode; }
			set { card_sort_mode = value; }
		}

		public SortDialog.eResult BookSortMode
		{
			get { return book_sort_mode; }
			set { book_sort_mode = value; }
		}

		public UsrLibraryQuestPlayData LibraryQuestPlayData
		{
			get { return quest_play_data; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// Each read hands JsonValue.get the field's current value as its fallback, so loadJson
			// on a live object starts from whatever that object already holds.
			is_tutorial = JsonValue.get<bool>(json, "tutorial", is_tutorial);
			tutorial_step = JsonValue.get<int>(json, "tutorial_step", tutorial_step);
			tutorial_step2 = JsonValue.get<int>(json, "tutorial_step2", tutorial_step2);
			tutorial_sub_step = JsonValue.get<int>(json, "tutorial_sub_step", tutorial_sub_step);
			tutorial_first = JsonValue.get<int>(json, "tutorial_first", tutorial_first);
			bgm_volume = JsonValue.get<float>(json, "bgm_volume", bgm_volume);
			se_volume = JsonValue.get<float>(json, "se_volume", se_volume);
			voice_volume = JsonValue.get<float>(json, "voice_volume", voice_volume);
			card_sort_mode = JsonValue.get<SortDialog.eResult>(json, "card_sort_mode", card_sort_mode);
			book_sort_mode = JsonValue.get<SortDialog.eResult>(json, "book_sort_mode", book_sort_mode);
			// quest_play is replaced only when the key is present and not null, so otherwise the
			// existing choices stay, and a new object keeps its empty list. The value must be a
			// JSON array, as it is cast straight to List<object>.
			if (json.ContainsKey("quest_play") && json["quest_play"] != null)
			{
				quest_play_data = new UsrLibraryQuestPlayData((List<object>)json["quest_play"]);
			}
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			// Each key matches the one that loadJson reads, so the string that toJson returns
			// loads back into the same settings.
			sb.Append(JsonValue.encode("tutorial", is_tutorial)).Append(",");
			sb.Append(JsonValue.encode("tutorial_step", tutorial_step)).Append(",");
			sb.Append(JsonValue.encode("tutorial_step2", tutorial_step2)).Append(",");
			sb.Append(JsonValue.encode("tutorial_sub_step", tutorial_sub_step)).Append(",");
			sb.Append(JsonValue.encode("tutorial_first", tutorial_first)).Append(",");
			sb.Append(JsonValue.encode("bgm_volume", bgm_volume)).Append(",");
			sb.Append(JsonValue.encode("se_volume", se_volume)).Append(",");
			sb.Append(JsonValue.encode("voice_volume", voice_volume)).Append(",");
			sb.Append(JsonValue.encode("card_sort_mode", card_sort_mode)).Append(",");
			sb.Append(JsonValue.encode("book_sort_mode", book_sort_mode)).Append(",");
			// quest_play comes last, so it carries no trailing comma. Its value is the bare array
			// from UsrLibraryQuestPlayData.toJson, and it is never null because quest_play_data is
			// only ever set to a new object.
			sb.Append("\"quest_play\":").Append(quest_play_data.toJson());
			sb.Append("}");
			return sb.ToString();
		}
	}
}
