/*
 * Tests item groups built from "id=count;" strings (adding, setting, reducing, buy checks and
 * string round trips), random drops, the depot's lookup of item info from a tab-separated table,
 * and the BItem slot that shows an item. The Items table has a header row and three items, each
 * with a type, a use identity, an icon name and a price. The depot and the slot are made inactive
 * through Fx.Inactive, so their fields are set before they activate.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TalroDor.Tests
{
    /// <summary>Item groups, drops, the item depot and the item slot.</summary>
    public class FrameworkItemsTests
    {
        /// <summary>
        /// The depot test reads names, types, use identities and icon paths from these columns.
        /// </summary>
        const string Items = "id\tname\ttype\tuidentity\ticon\tprice\n101\tGold\tcurrence\tall\tgold\t5\n102\tPotion\tability\tcolonel\tpotion\t12\n103\tHat\teffect\tmember\that\t1\n";

        [Fact]
        public void GroupAddsSetsReducesAndRoundTripsThroughItsString()
        {
            Fx.Reset();
            // Item 1 goes 5 to 7, item 2 is set to 10, and item 3 is added as 4 and then reduced
            // to 0, so ALLCount is 7 + 10 + 0 = 17.
            BDItemGroup bag = BDItemGroup.CreateFromStr("1=5;2=3;");
            bag.AddItem(1, 2);
            bag.AddItem(new BDItem(3, 4));
            bag.SetItem(2, 10);
            Assert.True(bag.NewItem);
            Assert.True(bag.ReduceItem(3, 4));
            Assert.Equal(17, bag.ALLCount);
            // Buying needs at least each count: 1=7;2=10 fits exactly, 1=8 exceeds the 7 held, and
            // item 9 is absent.
            Assert.True(bag.CanBuy(BDItemGroup.CreateFromStr("1=7;2=10")));
            Assert.False(bag.CanBuy(BDItemGroup.CreateFromStr("1=8")));
            Assert.False(bag.CanBuy(BDItemGroup.CreateFromStr("9=1")));
            BDItemGroup copy = BDItemGroup.CreateFromStr(bag.ToString());
            Assert.Equal(bag.ToString(), copy.ToString());
            // Item 3 stays in the group at count 0, so Count is still 3 after the round trip.
            Assert.Equal(0, copy.GetItemCount(3));
            Assert.Equal(3, copy.Count);
        }

        [Fact]
        public void GroupStringDropsPiecesWithoutAnIdAndReadsABadCountAsZero()
        {
            Fx.Reset();
            // "x" and "7" have no '=' and "=4" has an empty id, so all three are dropped; "5=abc"
            // keeps id 5 with count 0.
            Assert.Equal("1=3;5=0;", BDItemGroup.CreateFromStr("1=3;x;=4;5=abc;7").ToString());
        }

        [Fact]
        public void ReduceNeedsTheWholeCountAndAddUpToMaxMovesOnlyTheRoom()
        {
            Fx.Reset();
            BDItemGroup bag = BDItemGroup.CreateFromStr("9=7");
            // A reduction larger than the held count, or of an absent item, fails and leaves the
            // group unchanged.
            Assert.False(bag.ReduceItem(9, 8));
            Assert.False(bag.ReduceItem(new BDItem(4, 1)));
            Assert.Equal(7, bag.GetItemCount(9));

            BDItemGroup incoming = BDItemGroup.CreateFromStr("1=2;2=5");
            // The bag holds 7 with a cap of 10, so 3 units move: both of item 1 and one of item 2.
            // The same incoming group is returned, reduced to 1=0;2=4.
            BDItemGroup left = bag.AddItem(incoming, 10);
            Assert.Same(incoming, left);
            Assert.Equal(10, bag.ALLCount);
            Assert.Equal("1=0;2=4;", left.ToString());
            // The bag is already at its cap of 10, so nothing moves and the leftover still totals
            // 4.
            Assert.Equal(4, bag.AddItem(left, 10).ALLCount);
        }

        [Fact]
        public void DropRollsCountsAndPercentages()
        {
            Fx.Reset();
            // Four items but three percentages: item 1 at 100, item 2 at 0 (never dropped) and
            // item 3 at 50. Item 4 has no percentage and still drops on every roll. Counts vary
            // around the base, for example 10 gives 5 to 13.
            BDDrop drop = BDDrop.AddDrop(new GameObject("boss"), "1=10;2=4;3=2;4=6", "100;0;50");
            int thirds = 0;
            for (int i = 0; i < 200; i++)
            {
                BDItemGroup got = drop.Drop();
                Assert.InRange(got.GetItemCount(1), 5, 13);
                Assert.False(got.HasItem(2));
                Assert.InRange(got.GetItemCount(4), 3, 7);
                if (got.HasItem(3)) thirds++;
            }
            // A 50% chance over 200 rolls expects about 100 hits; 50 to 150 is accepted.
            Assert.InRange(thirds, 50, 150);
            BDDrop.RemoveDrop(drop.gameObject);
            Engine.Step();
            Assert.Null(drop.gameObject.GetComponent<BDDrop>());
        }

        [Fact]
        public void DepotResolvesItemInfoIconsFlagsQualitiesAndTheSlotShowsIt()
        {
            Fx.Reset();
            BDepot depot = Fx.Inactive<BDepot>("depot");
            depot.Text = Items;
            depot.ItemQualityColor = new[] { Color.red, Color.green };
            depot.ItemQualityFrame = new[] { new Sprite(), new Sprite() };
            depot.gameObject.SetActive(true);

            // Info resolves id 101 through the depot activated above, with no depot passed in.
            BDItemInfo gold = new BDItem(101, 3).Info;
            Assert.Equal("Gold", gold.name);
            // Icon paths are built from the item's type and its icon column.
            Assert.Equal("Data/Item/Currence/Icon/gold", gold.CurrenceIconPath);
            Assert.True(gold.Typeof(BDItemType.itCurrence));
            Assert.Equal("货币", gold.GetItemEffectToString());
            Assert.Equal("所有", gold.GetItemUseIdentityToString());
            BDItemInfo potion = depot.GetItemInfoById("102");
            Assert.Equal("道具", potion.GetItemEffectToString());
            Assert.Equal("团长", potion.GetItemUseIdentityToString());
            Assert.Equal("Data/Item/Ability/Icon/potion", potion.AbilityIconPath);
            Assert.Equal("团员", depot["103"].GetItemUseIdentityToString());
            Assert.Equal(BDItemType.itEffect, depot["103"].itemType);
            // Typeof(itFuncational) also holds for an itEffect item.
            Assert.True(depot["103"].Typeof(BDItemType.itFuncational));
            Assert.Null(new BDItem(999, 1).Info);
            int used = 0;
            // UseItem runs the callback at once, before it returns.
            depot.UseItem("103", () => used++);
            Assert.Equal(1, used);

            // Quality -1 gives white while its frame is entry 0. Quality 1 picks entry 1 (green),
            // and quality 5, past the two entries, gives red, which is entry 0.
            Fx.Equal(Color.white, depot.GetItemColorByQuality(-1));
            Fx.Equal(Color.green, depot.GetItemColorByQuality(1));
            Fx.Equal(Color.red, depot.GetItemColorByQuality(5));
            Assert.Same(depot.ItemQualityFrame[1], depot.GetItemFreamByQuality(1));
            Assert.Same(depot.ItemQualityFrame[0], depot.GetItemFreamByQuality(-1));

            BItem slot = Fx.Inactive<BItem>("slot");
            slot.icon = new GameObject("icon").AddComponent<Image>();
            slot.count = new GameObject("count").AddComponent<Text>();
            // A count of 3 shows "3" and the depot icon. Count 0 hides the slot, while a null item
            // leaves it shown.
            slot.Show(new BDItem(101, 3));
            Assert.True(slot.gameObject.activeSelf);
            Assert.Equal("3", slot.count.text);
            Assert.Same(gold.IconMod, slot.icon.sprite);
            slot.Show(new BDItem(101, 0));
            Assert.False(slot.gameObject.activeSelf);
            slot.Show(null);
            Assert.True(slot.gameObject.activeSelf);
            slot.Hide();
            Assert.False(slot.gameObject.activeSelf);
        }
    }
}
