/* Config tables: the CSV reader, lookups by id, and the rows every map, the shop and the preview name. */
using System.Collections.Generic;
using Core.CSV;
using Xunit;

/// <summary>
/// Checks CSVManager's reading and lookups, then checks the loaded tables against each other and
/// against what ModelCastle and ModelInventory build from them.
/// </summary>
public class ConfigTests : TestBase
{
    /// <summary>
    /// Smallest row type for ReadCsv: each column of the header row fills the public field of the
    /// same name, and the id column is the key that GetData looks rows up by.
    /// </summary>
    public class Row
    {
        public string id;
        public int n;
        public float f;
        public string s;
    }

    [Fact]
    public void ReadCsvParsesQuotedValuesAndReplacesRowsById()
    {
        CSVManager csv = CSVManager.GetInstance();
        // No Row table is held before the first ReadCsv, so GetCsv gives null, not an empty table.
        Assert.Null(csv.GetCsv<Row>());

        // Traced: the header names four columns, the empty line after it is skipped, row 7's
        // quoted cell keeps its comma and turns each doubled quote into one quote, and row 8 has
        // empty n, f and s cells after a bare newline.
        csv.ReadCsv<Row>("id,n,f,s\r\n\r\n7,3,1.5,\"a, \"\"b\"\"\"\r\n8,,,\n");
        Row row = csv.GetData<Row>(7);
        Assert.Equal(3, row.n);
        Assert.Equal(1.5f, row.f);
        Assert.Equal("a, \"b\"", row.s);
        // An empty numeric cell reads as 0, and the string id "8" finds the same row as the int 8.
        Assert.Equal(0, csv.GetData<Row>("8").n);
        // An empty text cell reads as string.Empty, not null.
        Assert.Equal(string.Empty, csv.GetData<Row>(8).s);

        // A second read of the same type, with only id and s, replaces row 7 and keeps row 8; the
        // semicolon is not a separator.
        csv.ReadCsv<Row>("id,s\n7,c;d\n");
        // There are still 2 rows, not 3: the new row 7 replaces the old one instead of being added
        // beside it.
        Assert.Equal(2, csv.GetCsv<Row>().Count);
        Assert.Equal("c;d", csv.GetData<Row>(7).s);
    }

    [Fact]
    public void GetDataAnswersByIntOrStringIdAndNullForOthers()
    {
        LoadTables();
        CSVManager csv = CSVManager.GetInstance();
        TemplateRoom core = csv.GetData<TemplateRoom>((int)RoomIDs.BuildingBase);
        Assert.Equal("10000", core.id);
        // An int lookup and a string lookup of the same id give the very same row object.
        Assert.Same(core, csv.GetData<TemplateRoom>("10000"));
        Assert.Null(csv.GetData<TemplateRoom>(99999));
        // An unknown number and a non-numeric string both give null rather than an exception.
        Assert.Null(csv.GetData<TemplateRoom>("core"));
        // Towers live only in their own table, so ModelCastle builds them as ModelDefense.
        Assert.Null(csv.GetData<TemplateRoom>((int)RoomIDs.ArrowTower));
        Assert.NotNull(csv.GetData<TemplateDefense>(((int)RoomIDs.ArrowTower).ToString()));
        // The missile table's keys are boxed ints equal to each row's parsed id column, and each
        // one passes IsMissile.
        foreach (KeyValuePair<object, TemplateMissile> kv in csv.GetCsv<TemplateMissile>())
        {
            Assert.Equal(int.Parse(kv.Value.id), (int)kv.Key);
            Assert.True(ConstantFun.IsMissile((int)kv.Key));
        }
    }

    [Fact]
    public void EveryMapSetsUpItsCastleAndInventory()
    {
        LoadTables();
        CSVManager csv = CSVManager.GetInstance();
        for (int level = 0; level <= 40; level++)
        {
            // Levels 0 to 39 map to ids 1000 to 1039 (level 7 is "1007"), and level 40 maps to
            // "2000".
            string id = level == 40 ? "2000" : (1000 + level).ToString();
            TemplateCastleMap map = csv.GetData<TemplateCastleMap>(id);
            ModelCastle castle = new ModelCastle();
            castle.Init(id);
            // Each id in the map's buildingId column becomes exactly one model, as a room, a
            // defense or a military unit, so the three list counts add up to the id count.
            Assert.Equal(ToolExtensionMethod.ToStringArray(map.buildingId).Length,
                castle.modelRoomList.Count + castle.modelDefenseList.Count + castle.modelMilitoryList.Count);
            Assert.Single(castle.modelRoomList, r => r.BuildType == BuildingTypes.RoomCore);

            ModelInventory inventory = new ModelInventory();
            inventory.Init(id);
            // Every unit in the starting inventory must have an icon, map 2000 included.
            foreach (int unit in inventory._inventoryCount.Keys)
            {
                Assert.NotEqual(string.Empty, inventory.GetIcon(unit));
            }
            if (level == 40)
            {
                // Map 2000 is not part of the level order, so the unlock and progress checks below
                // are skipped for it.
                continue;
            }

            // Units the level hands out are open when it is played; the one it unlocks opens once it is passed.
            foreach (int unit in inventory._inventoryCount.Keys)
            {
                Assert.True(csv.GetData<TemplateMilitary>(unit).unlock <= level + 1);
            }
            // Minimum inventory size: levels 0 and 1 need 1 unit, levels 2 to 4 need 2, and level
            // 5 on needs 3.
            Assert.True(inventory._inventoryCount.Count >= (level >= 5 ? 3 : level >= 2 ? 2 : 1));
            if (map.unlock != string.Empty)
            {
                // The unit a level unlocks has unlock = level + 2. Level 3 unlocks a unit with
                // unlock 5, which the check above first lets level 4 hand out (5 <= 4 + 1).
                Assert.Equal(level + 2, csv.GetData<TemplateMilitary>(map.unlock).unlock);
            }
            // Only levels ending in 9 (9, 19, 29, 39) have a boss.
            Assert.Equal(level % 10 == 9, castle.GetBossId() != 0);
            foreach (List<ModelCastle.StarReward> rewards in castle.rewardList)
            {
                foreach (ModelCastle.StarReward reward in rewards)
                {
                    // A star reward of type 1 is exempt; any other type must name an existing
                    // missile row in param1.
                    Assert.True(reward.type == 1 || csv.GetData<TemplateMissile>(reward.param1) != null);
                }
            }
        }
    }

    [Fact]
    public void PreviewTableLoadsOnRequestAndNamesKnownRows()
    {
        LoadTables();
        bool done = false;
        // The preview table is read through a callback; the test allows three frames for it to
        // finish before it checks the flag.
        CSVTemplate.ReadTemplatePreview(() => done = true);
        Frames(3);
        Assert.True(done);

        CSVManager csv = CSVManager.GetInstance();
        foreach (KeyValuePair<object, TemplatePreview> kv in csv.GetCsv<TemplatePreview>())
        {
            int[] create = kv.Value.create.ToIntArray();
            // The create column is a flat list of pairs. The entry at each even index is an id,
            // checked in the missile table if IsMissile says so and in the military table
            // otherwise.
            for (int i = 0; i < create.Length; i += 2)
            {
                Assert.True(ConstantFun.IsMissile(create[i]) ? csv.GetData<TemplateMissile>(create[i]) != null
                    : csv.GetData<TemplateMilitary>(create[i]) != null);
            }
        }
        foreach (KeyValuePair<object, TemplateShop> kv in csv.GetCsv<TemplateShop>())
        {
            // A shop item is either ShopItem_Diamond, ShopItem_Yuanbing or an existing missile.
            int item = int.Parse(kv.Value.itemId);
            Assert.True(item == (int)ShopItemID.ShopItem_Diamond || item == (int)ShopItemID.ShopItem_Yuanbing
                || csv.GetData<TemplateMissile>(item) != null);
        }
    }
}
