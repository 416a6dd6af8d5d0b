/*
 * A development settings scene: onInit copies pot.Env and local user settings into toggles and
 * input fields, and the handlers write changes back. Endpoint presets only fill the input field;
 * committing posts to the typed address and adopts it only when the server answers with status 1.
 * Switching account logs in with the typed player ID, keeps any returned session, then restarts
 * the root. The log section binds Logger channel flags and opens their log files.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class develop_menu : SceneBase {

    [SerializeField]
    private Toggle devOffline;

    [SerializeField]
    private Toggle devTutorialOff;

    [SerializeField]
    private InputField inputAPIEndpoint;
    [SerializeField]
    private InputField inputAcount;
    // Use this for initialization
    protected override bool onInit() {
        // Calls root.disableAll before filling the fields; the tutorial toggle shows the inverse
        // of isTutorial.
        this.root.disableAll();
        this.devOffline.isOn = pot.Env.devOffline;
        this.devTutorialOff.isOn = !pot.UsrData.LocalSettings.isTutorial;

        this.inputAPIEndpoint.text = pot.Env.contentsUrl;
        this.inputAcount.text = pot.Env.PlayerID.ToString();
        return base.onInit();
    }

    #region development setting
    public void devOffline_onChangeValue(bool value) {
        pot.Env.devOffline = value;
    }

    /// <summary>
    /// Turning the toggle on sets isTutorial to false; turning it off leaves isTutorial as it is,
    /// and nothing is saved here.
    /// </summary>
    public void tutorialOff_onChangeValue(bool value) {
        if (value) {
            pot.UsrData.LocalSettings.isTutorial = !value;
        }
    }

    public void back() {
        this.fadeToBack();
    }

    public void toLogo() {
        this.root.restart();
    }
    public void toTitle() {
        this.fadeToEnd("ui_title");
    }
    public void toHome() {
        this.fadeToEnd("ui_home");
    }

    /// <summary>
    /// Re-enables the tutorial, resets its step pair to 0,0 and saves before fading to the title
    /// scene.
    /// </summary>
    public void resetTutorial() {
        pot.UsrData.LocalSettings.isTutorial = true;
        pot.UsrData.tutolialStep(0,0);
        pot.UsrData.saveLocalSettings();
        this.fadeToEnd("ui_title");
    }

    /// <summary>
    /// The getter reports the current contentsUrl and assignments are ignored, so the endpoint
    /// changes only through apiEndpoint_CommitChanges.
    /// </summary>
    public string apiEndpoint_onChangeValue {
        get {
            return pot.Env.contentsUrl;
        }
        set { }
    }
    public void apiEndpoint_setLocal() {
        this.inputAPIEndpoint.text = "http://localhost/pot/api";
    }
    public void apiEndpoint_setDevelop() {
        this.inputAPIEndpoint.text = "http://dev.gameserver.example/api";
    }
    public void apiEndpoint_setStaging() {
        this.inputAPIEndpoint.text = "http://staging.gameserver.example/pot/api";
    }
    public void apiEndpoint_setProduction() {
        this.inputAPIEndpoint.text = "https://gameserver.example/pot/api";
    }
    public void apiEndpoint_CommitChanges() {
        this.StartCoroutine(
            this.apiEndpoint_tryChanges(this.inputAPIEndpoint.text)
        );
    }

    /// <summary>
    /// Posts a timestamp, a hash made from it, the player ID and the session ID to system/domain at
    /// the candidate address. An unreadable response or a status other than 1 logs and stops with
    /// contentsUrl untouched; on success the address is stored, saved and the root restarted.
    /// </summary>
    private IEnumerator apiEndpoint_tryChanges(string apiEndpointUrl) {

        Logger.api.log("system/domain:{0}", apiEndpointUrl);
        long timestamp = ApiService.unixTimestamp();
        string hash = ApiService.generateHash(timestamp);
        WWWForm form = new WWWForm();
        form.AddField("hash", hash);
        form.AddField("timestamp", timestamp.ToString());
        form.AddField("player_id", pot.Env.PlayerID.ToString());
        form.AddField("session_id", pot.Env.SessionID ?? "");

        // The new address is tried first; the old one stays until a server of this game answers.
        WWW www = new WWW(string.Format("{0}/system/domain", apiEndpointUrl), form);
        yield return www;

        ServerResult result;
        if (!ApiService.response(www, out result) || result.Status != 1) {
            Logger.api.log("error API endpoint : {0}", apiEndpointUrl);
            yield break;
        }

        pot.Env.contentsUrl = apiEndpointUrl;
        pot.Env.saveCurrentHostSetting();

        Logger.api.log("restart");
        this.root.restart();
    }

    /// <summary>
    /// Starts a fresh account: saves the current host setting, zeroes PlayerID and both tutorial
    /// step values, saves local settings and restarts.
    /// </summary>
    public void acount_newAcount() {
        pot.Env.saveCurrentHostSetting();
        pot.Env.PlayerID = 0;
        pot.UsrData.LocalSettings.TutorialStep = 0;
        pot.UsrData.LocalSettings.TutorialSubStep = 0;
        pot.UsrData.saveLocalSettings();
        this.root.restart();
    }

    public void acount_tryChangeAcount() {
        this.StartCoroutine(this.acount_tryChangeAcount(this.inputAcount.text));
    }
    /// <summary>
    /// Logs in at the current contentsUrl with the typed ID; an unreadable response or a status
    /// other than 1 logs and stops before PlayerID changes.
    /// </summary>
    private IEnumerator acount_tryChangeAcount(string playr_id_string) {

        pot.Env.saveCurrentHostSetting();

        Logger.api.log("player_id:{0}", playr_id_string);

        Logger.api.log("player/login:player_id={0}", playr_id_string);
        long timestamp = ApiService.unixTimestamp();
        string hash = ApiService.generateHash(timestamp);
        WWWForm form = new WWWForm();
        form.AddField("hash", hash);
        form.AddField("timestamp", timestamp.ToString());
        form.AddField("player_id", playr_id_string);

        WWW www = new WWW(string.Format("{0}/player/login", pot.Env.contentsUrl), form);
        yield return www;

        ServerResult result;
        if (!ApiService.response(www, out result)) {
            Logger.api.log("error PlayerID : {0}", pot.Env.contentsUrl);
            yield break;
        }

        Logger.api.log("player/login:status={0}", result.Status);

        if (result.Status != 1) {
            Logger.api.log("error API endpoint : {0}", playr_id_string);
            yield break;
        }

        Dictionary<string, object> json = result.Data;
        // SessionID is replaced only when the response carries session_id, with the current value
        // as fallback.
        if ( json.ContainsKey("session_id") ) {
            pot.Env.SessionID = pot.JsonValue.get<string>(json, "session_id", pot.Env.SessionID);
        }

        // The typed ID becomes PlayerID only after a successful login, and is saved before the
        // restart.
        pot.Env.PlayerID = long.Parse(playr_id_string);
        pot.Env.saveCurrentHostSetting();

        Logger.api.log("restart");
        this.root.restart();

        yield return null;
    }
    #endregion development setting

    #region log settings

    /// <summary>
    /// Each property reads and writes the enableConsole flag of one Logger channel, so UI toggles
    /// can bind to it.
    /// </summary>
    public bool logDefault {
        set { Logger.console.enableConsole = value; }
        get { return Logger.console.enableConsole; }
    }
    public bool logBattle {
        set { Logger.battle.enableConsole = value; }
        get { return Logger.battle.enableConsole; }
    }
    public bool logApi {
        set { Logger.api.enableConsole = value; }
        get { return Logger.api.enableConsole; }
    }

    public void logClear() {
        Logger.clearAllLogFiles();
    }

    public void logOpenConsole() {
        Application.OpenURL("file://" + Logger.console.path);
    }
    public void logOpenBattle() {
        Application.OpenURL("file://" + Logger.battle.path);
    }
    public void logOpenApi() {
        Application.OpenURL("file://" + Logger.api.path);
    }
    #endregion log setting

}
