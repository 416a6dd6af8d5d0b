using UnityEngine;
using pot;

/// <summary>
/// The stone shop (scene "ui_shop_purchase", loaded over the current screen): a plate for each
/// stone pack of the store, with its price. A tap on a plate buys the pack through billing
/// (inAppPurcaseService, which the scene carries); the receipt of a bought pack goes to the
/// server, which gives the stones, and the purchase is then consumed. A purchase that fails or is
/// cancelled says so. Opened as a menu (ui_root.showMenu) the shop is the top menu and its close
/// button shuts it; opened by ui_shop_purchase_2 (b_NoMenu) it has no close button, and that
/// scene shuts it when it is left.
/// </summary>
public class ui_shop_purchase : TopMenuScene
{
	const float PlateShiftY = -8.0f;

	public static ui_shop_purchase instance = null;
	public static bool b_NoMenu = false;

	[SerializeField]
	private GameObject shopBuyPlatePrefab;

	[SerializeField]
	private GameObject plateRoot;

	[SerializeField]
	private Control closeButton;

	private MstStoreInfoData buying;
	private dialog message;

	protected override void onAwake()
	{
		instance = this;
		// The flag holds for this opening only.
		if (b_NoMenu)
		{
			b_NoMenu = false;
			root.topMenu = null;
			closeButton.gameObject.SetActive(false);
		}
		else
		{
			closeButton.onTapedEvent = delegate(Control sender, int a, int b) {
				root.hideMenu();
				SelfDestroy();
			};
		}
	}

	protected override void onStart()
	{
		inAppPurcaseService.startService();

		Vector3 pos = Vector3.zero;
		foreach (MstStoreInfoData store in MstData.LibraryStoreInfo.Data)
		{
			GameObject obj = Instantiate(shopBuyPlatePrefab) as GameObject;
			obj.transform.parent = plateRoot.transform;
			obj.transform.localPosition = pos;
			pos.y += PlateShiftY;

			ShopBuyPlate plate = obj.GetComponent<ShopBuyPlate>();
			plate.Price.text = string.Format("¥{0}", store.Price);
			plate.Button.Id = store.Id;
			plate.Button.onTapedEvent = plate_onTaped;
		}
	}

	protected override void onUpdate()
	{
		if (message != null && message.isEnd)
		{
			message.destroy();
			message = null;
		}

		if (buying == null || inAppPurcaseService.isBusy)
		{
			return;
		}
		if (inAppPurcaseService.result == inAppPurcaseService.Result.ok)
		{
			UsrData.shopStoneReceiptAndroid(buying.Id, inAppPurcaseService.receipt, inAppPurcaseService.signature);
			inAppPurcaseService.consumeProduct(buying.ProductId);
		}
		else
		{
			message = dialog.showOk(root.dialogOk, "購入できませんでした。");
		}
		buying = null;
	}

	private void plate_onTaped(Control sender, int id, int status)
	{
		if (buying != null || message != null || !inAppPurcaseService.canPurchase)
		{
			return;
		}
		buying = MstData.LibraryStoreInfo.Data.Find(s => s.Id == id);
		inAppPurcaseService.purchaseProduct(buying.Id, buying.ProductId, 1);
	}
}
