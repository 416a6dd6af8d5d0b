using System;
using System.Collections.Generic;
using pot;
using Xunit;

// The rules of the player's data that the home screen's header and gifts rest on: stamina comes
// back a point every five minutes up to the maximum and is spent only when there is enough; an
// item that is a unit carries the unit.
public class PlayerDataTests : IDisposable
{
	// ui_root's clock, which stamina reads.
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	static UsrPlayerStatusData status(int stamina, int max, double minutesAgo)
	{
		return new UsrPlayerStatusData(new Dictionary<string, object> {
			{ "stamina", stamina }, { "staminamax", max },
			{ "stamina_datetime", DateTime.Now.AddMinutes(-minutesAgo).ToString("yyyy-MM-dd HH:mm:ss") },
		});
	}

	[Fact]
	public void StaminaComesBackAPointEveryFiveMinutesUpToTheMaximum()
	{
		Assert.Equal(6, status(3, 10, 17).Stamina);
		Assert.Equal(10, status(3, 10, 600).Stamina);
		// Above the maximum (a gift) it stays, and nothing comes back.
		Assert.Equal(12, status(12, 10, 600).Stamina);
		Assert.Equal(0.6f, status(3, 10, 17).StaminaRatio, 3);
	}

	[Fact]
	public void StaminaIsSpentOnlyWhenThereIsEnoughWithWhatCameBack()
	{
		UsrPlayerStatusData s = status(3, 10, 17);
		Assert.False(s.consumeStamina(7));
		Assert.Equal(6, s.Stamina);
		Assert.True(s.consumeStamina(5));
		Assert.Equal(1, s.Stamina);
		// The clock starts again from the spending.
		Assert.InRange((s.staminaDateTime - DateTime.Now.AddSeconds(9 * 300)).TotalSeconds, -5, 5);
	}

	[Fact]
	public void AUnitItemCarriesItsUnitAndItsMasterId()
	{
		UsrItemContainer item = new UsrItemContainer(new Dictionary<string, object> {
			{ "item_kind", (long)ItemKind.unit }, { "amount", 1L },
			{ "unit", new Dictionary<string, object> { { "unit_id", 9L }, { "mst_id", 31000800L }, { "level", 1L } } },
		});
		Assert.Equal(ItemKind.unit, item.itemKind);
		Assert.Equal(31000800, item.MstID);
		Assert.Equal(9, item.unitData.UnitID);
	}
}
