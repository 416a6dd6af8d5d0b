using System.Linq;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// The player's data calls behind the doll screens and the summon, through UsrData against the
// server stand-in, by a player signed in at the title: the gacha's price and rates, the enhance's
// exp, levels and coins as the client shows them, the class change's materials and coins, and the
// parties as the screens set them.
public class DollDataTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	JsonObject player
	{
		get { return world.server.players.load(Env.PlayerID); }
	}

	// Sets the player's status and more dolls of these masters on the server, then signs in.
	void signIn(int stones, int box, params int[] dolls)
	{
		JsonObject p = player;
		p["status"]["holystone"] = stones;
		p["status"]["puppetmax"] = box;
		foreach (int mst in dolls)
		{
			JsonObject unit = (JsonObject)p["units"][0].DeepClone();
			unit["unit_id"] = (long)p["next_unit_id"];
			unit["mst_id"] = mst;
			p["next_unit_id"] = (long)p["next_unit_id"] + 1;
			p["units"].AsArray().Add(unit);
		}
		world.server.players.save(p);
		world.waitFor("ui_title/title/back");
	}

	// Runs a call of UsrData, whose last argument is the callback, and gives its status.
	int call(System.Action<ApiService.API_EVENT> api)
	{
		int got = -2;
		api((status, result, usr_data) => got = status);
		world.until(() => got != -2);
		return got;
	}

	[Fact]
	public void AGachaPaysForAsManyDrawsAsItCanUpToTenAndDrawsOnlyItsRarities()
	{
		signIn(57, 20);
		Assert.Equal(1, call(done => UsrData.gacha(3000001, 2, done)));
		Assert.Equal(7, (int)player["status"]["holystone"]);
		Assert.Equal(14, UsrData.Unit.Data.Count);
		Assert.All(UsrData.Unit.Data.Skip(4), u => Assert.Contains(u.Rarity, new[] { RarityKind.HR, RarityKind.SR, RarityKind.SSR, RarityKind.L }));
		Assert.All(UsrData.Unit.Data, u => Assert.True(UsrData.Book.Data.ContainsKey(u.MstID)));

		// One at a time; then the stones are short, and ten more would not fit into the box.
		Assert.Equal(1, call(done => UsrData.gacha(3000001, 1, done)));
		Assert.Equal(2, (int)player["status"]["holystone"]);
		Assert.Equal(0, call(done => UsrData.gacha(3000001, 1, done)));
		Assert.Equal(0, call(done => UsrData.gacha(2000001, 2, done)));
		Assert.Equal(15, player["units"].AsArray().Count);
	}

	[Fact]
	public void AnEnhanceChargesWhatTheClientShowsAndRaisesTheBaseByTheLevelTable()
	{
		signIn(5, 50, 31000200, 11000200, 41000200);
		UsrUnitData base_unit = UsrData.GetUnit(1);
		long[] foods = { 5, 6, 7 };
		int exp = foods.Sum(id => StatusCalculate.EnhaceFoodExp(base_unit, UsrData.GetUnit(id)));
		int coins = UsrData.Status.Coin - StatusCalculate.EnhanceCoin(base_unit, exp);
		UsrUnitData expected = new UsrUnitData(base_unit);
		expected.addExp(exp);

		// Dolls of a party are no materials.
		Assert.Equal(0, call(done => UsrData.unitEnhance(1, new long[] { 2 }, done, null)));
		Assert.Equal(1, call(done => UsrData.unitEnhance(1, foods, done, null)));

		UsrUnitData enhanced = UsrData.GetUnit(1);
		Assert.True(expected.Level > 1);
		Assert.Equal(expected.Level, enhanced.Level);
		Assert.Equal(expected.Exp, enhanced.Exp);
		Assert.Equal(coins, UsrData.Status.Coin);
		Assert.Equal(coins, (int)player["status"]["coin"]);
		Assert.Equal(4, UsrData.Unit.Data.Count);
		Assert.Same(enhanced, UsrData.Deck.GetDeck(1).Units[0]);
	}

	// Sets the coins and the threads that the player holds on the server.
	void holds(int coins, int threads)
	{
		JsonObject p = player;
		p["status"]["coin"] = coins;
		p["cc_materials"][0]["num"] = threads;
		p["login"]["date"] = System.DateTime.Now.ToString("yyyy-MM-dd");
		world.server.players.save(p);
	}

	[Fact]
	public void AClassChangeTakesTheMaterialsAndCoinsOfTheDollsRarityAndAttribute()
	{
		holds(1000, 1);
		signIn(5, 50);
		// A doll without a master of the next rarity doesn't change; too few materials, then too
		// few coins, are refused and spend nothing.
		Assert.Equal(0, call(done => UsrData.unitClassChange(3, done, null)));
		Assert.Equal(0, call(done => UsrData.unitClassChange(2, done, null)));
		holds(999, 2);
		Assert.Equal(0, call(done => UsrData.unitClassChange(2, done, null)));
		Assert.Equal(new[] { 2, 1 }, player["cc_materials"].AsArray().Select(m => (int)m["num"]));

		holds(1000, 2);
		Assert.Equal(1, call(done => UsrData.unitClassChange(2, done, null)));
		JsonObject p = player;
		Assert.Equal(0, (int)p["status"]["coin"]);
		Assert.All(p["cc_materials"].AsArray(), m => Assert.Equal(0, (int)m["num"]));
		Assert.Contains(12000200, p["book"].AsArray().Select(b => (int)b));
		Assert.Equal(11000200, UsrData.ClassChangeResult.BeforeUnitData.MstID);
		Assert.Equal(12000200, UsrData.ClassChangeResult.AfterUnitData.MstID);
		Assert.Equal(12000200, UsrData.GetUnit(2).MstID);
		Assert.Same(UsrData.GetUnit(2), UsrData.Deck.GetDeck(1).Units[1]);
		Assert.Equal(0, UsrData.Status.Coin);
	}

	[Fact]
	public void ThePartiesGoToTheServerAsTheDollsInTheirPlacesWithTheChosenOne()
	{
		signIn(5, 50, 31000200);
		UsrDeckData deck = UsrData.Deck.GetDeck(2);
		deck.setUnit(0, UsrData.GetUnit(5));
		deck.Units[1] = UsrData.GetUnit(1);
		UsrData.Deck.GetDeck(1).setUnit(3, null);
		UsrData.Status.DeckID = 2;
		UsrData.kickServerData();
		world.run("wait 1");

		Assert.Equal(new long[] { 5, 1, 0, 0, 0 }, player["decks"][2]["unit_id"].AsArray().Select(i => (long)i));
		Assert.Equal(new long[] { 1, 2, 3, 0, 0 }, player["decks"][1]["unit_id"].AsArray().Select(i => (long)i));
		Assert.Equal(2, (int)player["status"]["select_party"]);
	}
}
