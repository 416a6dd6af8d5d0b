/*
 * Loads the purchase scene additively with its menu turned off, then fades in and starts BGM.
 * Dispose destroys that scene's instance and clears its static reference.
 */
using UnityEngine;
using pot;
using hashString = System.Collections.Generic.Dictionary<string, string>;

public class ui_shop_purchase_2 : SceneBase {
    //===================================================
    // override

    public override void dispose() {
        ui_shop_purchase.instance.SelfDestroy();
        // Clearing the static field after SelfDestroy leaves a null reference instead of one to a
        // destroyed instance.
        ui_shop_purchase.instance = null;

        base.dispose();
    }

    protected override bool onInit() {
        //--------------
        ui_shop_purchase.b_NoMenu = true;
        Application.LoadLevelAdditive("ui_shop_purchase");


        fader.fadeIn();

        //---------
        BGM("09_Select");
        return base.onInit();
    }

    public override void onBackTaped() {
        base.onBackTaped();
    }

}
