/*
 * Maintenance screen. onInit fills the dialog with library text "TI-19" and refreshes the scroll
 * pane bounds. onUpdate destroys the dialog once it ends.
 */
using UnityEngine;

public class ui_maintenance : ui_template
{
	[SerializeField]
	private CommonDialog common_dialog;
	
	[SerializeField]
	private ScrollPane scroll_pane;

	protected override bool onInit()
	{
		if(common_dialog != null) {
			common_dialog.ValueText.text = pot.MstData.LibraryTextData["TI-19"];
		}

		if (scroll_pane != null) {
			scroll_pane.updateBounds();
		}

		return base.onInit();
	}

	protected override bool onUpdate()
	{
		// After the destroy below, the field stays null, so later frames skip this block.
		if(common_dialog == null) {
		} else
		if (common_dialog.isEnd) {
			switch(common_dialog.result) {
			case CommonDialog.eResult.cansel: {
				break;
			}
			}

			common_dialog.destroy();
			common_dialog = null;
		}

		return base.onUpdate();
	}
}
