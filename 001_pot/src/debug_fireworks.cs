/*
 * Debug scene for previewing the plural fireworks effect. onInit sets up the header, hides the
 * other bars, points both buttons at onTaped and primes the manager with the small kind. Each
 * onUpdate drives the manager's update. Button id 1 advances the kind and fires it, and id 2 moves
 * the effect between two depths.
 */
using UnityEngine;


public class debug_fireworks : ui_template
{
    [SerializeField]
    private TextButton  change_button;
    [SerializeField]
    private TextButton  z_button;
    [SerializeField]
    private PluralFireworksManager  fireworksManager;

    PluralFireworksManager.PluralFireworksKind plural_kind = PluralFireworksManager.PluralFireworksKind.small;

    public override void dispose()
    {
        base.dispose();
    }

    protected override bool onLoad()
    {
        return base.onLoad();
    }

    protected override bool onInit()
    {
        headerBar.onInit();
        headerBar.show();
        commonButtons.showTitleOnly(global::commonButtons.eState.result_clear);

        telopBar.hide();
        shortcutBar.hide();

        root.backgroundSprite.gameObject.SetActive(true);

        change_button.onTapedEvent += onTaped;
        z_button.onTapedEvent += onTaped;

        fireworksManager.Init(plural_kind);

        change_button.Text = "小";


        BGM("08_Doll");

        return true;
    }

    public override void onBackTaped()
    {
        // Card sprites are released and unused assets unloaded before the back action is handed to
        // the base class.
        RuntimeData.unloadCardSpriteAll();
        Resources.UnloadUnusedAssets();

        base.onBackTaped();
    }

    private void onTaped(Control sender, int id, int status)
    {
        switch(id)
        {
            case 1:
                changeKind();
                fireworksManager.startFireworks(plural_kind);
                break;
            case 2:
                // Toggles depth: a z below -1 (the -30 position) comes forward to -1, and anything
                // else goes back to -30. x and y are reset to 0 either way.
                if(fireworksManager.transform.localPosition.z < -1.0f)
                {
                    fireworksManager.transform.localPosition = new Vector3(0, 0, -1.0f);
                }
                else
                {
                    fireworksManager.transform.localPosition = new Vector3(0, 0, -30.0f);
                }
                break;
        }
    }
    
    /// <summary>
    /// Cycles small, medium, large, normal, flourishing and back to small, updating the button
    /// label to match; none is left unchanged.
    /// </summary>
    public void changeKind()
    {
        switch(plural_kind)
        {
            case PluralFireworksManager.PluralFireworksKind.none:
                break;
            case PluralFireworksManager.PluralFireworksKind.small:
            plural_kind = PluralFireworksManager.PluralFireworksKind.medium;
            change_button.Text = "中";
                break;
            case PluralFireworksManager.PluralFireworksKind.medium:
            plural_kind = PluralFireworksManager.PluralFireworksKind.large;
            change_button.Text = "大";
                break;
            case PluralFireworksManager.PluralFireworksKind.large:
            plural_kind = PluralFireworksManager.PluralFireworksKind.normal;
            change_button.Text = "普通";
                break;
            case PluralFireworksManager.PluralFireworksKind.normal:
            plural_kind = PluralFireworksManager.PluralFireworksKind.flourishing;
            change_button.Text = "盛大";
                break;
            case PluralFireworksManager.PluralFireworksKind.flourishing:
            plural_kind = PluralFireworksManager.PluralFireworksKind.small;
            change_button.Text = "小";
                break;
        }
    }

    protected override bool onUpdate()
    {
        fireworksManager.doUpdate();
        return base.onUpdate();
    }
}
