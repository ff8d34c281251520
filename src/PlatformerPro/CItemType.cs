/*
 * A static catalog of item id strings and the groupings the rest of the item code checks against.
 * BagItems and TutorialBagItems each set the order of the bag grid. EquipItems decides how
 * CItemAcquiredDialog equips an id, and CannotEquipItems hides its equip button. SkillItems,
 * AllHpUps and AllSpUps back the achievement counts in CBagItemManager.
 */
using System.Collections.Generic;

namespace PlatformerPro
{
    public class CItemType
    {
        /// <summary>
        /// The sixteen ids that CItemAcquiredDialog.EquipItem activates through an activation group
        /// rather than through the bag.
        /// </summary>
        public static string[] EquipItems;

        /// <summary>
        /// The order here is the bag grid order: 42 ids, giving six full rows of seven in
        /// CBagItemManager.
        /// </summary>
        public static string[] BagItems;

        /// <summary>
        /// Ids for which the acquired dialog hides its equip button and moves joystick focus to the
        /// alternate object.
        /// </summary>
        public static HashSet<string> CannotEquipItems;

        /// <summary>
        /// The subset of bag ids counted toward the Skill Master achievement.
        /// </summary>
        public static HashSet<string> SkillItems;

        /// <summary>
        /// Eight SP-up ids counted toward Full SP. They are not in BagItems, so OnItemCollected
        /// reaches them in its else branch.
        /// </summary>
        public static HashSet<string> AllSpUps;

        /// <summary>
        /// Eight HP-up ids counted toward Full HP, handled like the SP ups in the else branch of
        /// OnItemCollected.
        /// </summary>
        public static HashSet<string> AllHpUps;

        /// <summary>
        /// Stackable ids; Sp matches the literal that CItemStatUpSp uses for its cap and refill.
        /// All five are listed in CannotEquipItems.
        /// </summary>
        public const string Sp = "Sp";
        public const string Mp = "Mp";
        public const string Exp = "Exp";
        public const string Arrow = "Arrow";
        public const string Bomb = "Bomb";

        /// <summary>
        /// From here through ThunderRing are the sixteen entries of EquipItems, in the same order.
        /// </summary>
        public const string HunterSword = "HunterSword";
        public const string SteelAxe = "SteelAxe";
        public const string BraveWhip = "BraveWhip";
        public const string MagicSword = "MagicSword";

        public const string CrossBow = "CrossBow";
        public const string Boom = "Boom";
        public const string MagicBow = "MagicBow";
        public const string Cannon = "Cannon";

        public const string HunterLeather = "HunterLeather";
        public const string WiseRobe = "WiseRobe";
        public const string LifeRobe = "LifeRobe";
        public const string DevilRobe = "DevilRobe";

        public const string StoneRing = "StoneRing";
        public const string IceRing = "IceRing";
        public const string FlameRing = "FlameRing";
        public const string ThunderRing = "ThunderRing";

        /// <summary>
        /// The five skill ids lead BagItems, make up SkillItems and are all in CannotEquipItems.
        /// </summary>
        public const string SkillDash = "SkillDash";
        public const string SkillDoubleJump = "SkillDoubleJump";
        public const string SkillSlash = "SkillSlash";
        public const string SkillShield = "SkillShield";
        public const string SkillSuperJump = "SkillSuperJump";

        /// <summary>
        /// The ids from here through StonekeyE are bag items. BagItems orders them differently,
        /// placing the seven Stonekey ids last.
        /// </summary>
        public const string StonekeyP = "StonekeyP";
        public const string Map = "Map";
        public const string JailKey = "JailKey";
        public const string Gear = "Gear";
        public const string Urn = "Urn";
        public const string SpiritBell = "SpiritBell";
        public const string StonekeyL = "StonekeyL";
        public const string Torch = "Torch";
        public const string FlameFlower = "FlameFlower";
        public const string CoolBoots = "CoolBoots";
        public const string MagicCompost = "MagicCompost";
        public const string ElfEye = "ElfEye";
        public const string StonekeyA = "StonekeyA";
        public const string BreathingPocket = "BreathingPocket";
        public const string MagicRaincoat = "MagicRaincoat";
        public const string FuseBox = "FuseBox";
        public const string FireExtinguisher = "FireExtinguisher";
        public const string MagicBottle = "MagicBottle";
        public const string StonekeyY = "StonekeyY";
        public const string InsulatingSuit = "InsulatingSuit";
        public const string ElfShoose = "ElfShoose";
        public const string Raft = "Raft";
        public const string RoninNote = "RoninNote";
        public const string Compass = "Compass";
        public const string StonekeyO = "StonekeyO";
        public const string ClayDoll = "ClayDoll";
        public const string GaiaTear = "GaiaTear";
        public const string InfinityFlame = "InfinityFlame";
        public const string AirFlower = "AirFlower";
        public const string HollySoul = "HollySoul";
        public const string StonekeyN = "StonekeyN";
        public const string MoonCrystal = "MoonCrystal";
        public const string EarthMirror = "EarthMirror";
        public const string AquaMirror = "AquaMirror";
        public const string FireMirror = "FireMirror";
        public const string AirMirror = "AirMirror";
        public const string StonekeyE = "StonekeyE";

        /// <summary>
        /// Among the lists here, the five crystals appear only in TutorialBagItems and
        /// CannotEquipItems.
        /// </summary>
        public const string Crystal1 = "Crystal1";
        public const string Crystal2 = "Crystal2";
        public const string Crystal3 = "Crystal3";
        public const string Crystal4 = "Crystal4";
        public const string Crystal5 = "Crystal5";

        public const string Magma = "Magma";

        /// <summary>
        /// The tutorial grid: five crystals followed by placeholder ids, matching the count of
        /// BagItems.
        /// </summary>
        public static string[] TutorialBagItems;

        //--- Is EquipItem ---
        public static bool IsEquipItem(string itemId) {
            // A linear scan over the sixteen entries using exact, case-sensitive string
            // comparison.
            for ( var i = 0; i < EquipItems.Length; i++) {
                if (itemId == EquipItems[i]) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A static constructor runs once, before any static field here is first read, so the
        /// collections are never seen unfilled.
        /// </summary>
        static CItemType()
        {
            EquipItems = new string[16] {
                HunterSword, SteelAxe, BraveWhip, MagicSword,
                CrossBow, Boom, MagicBow, Cannon,
                HunterLeather, WiseRobe, LifeRobe, DevilRobe,
                StoneRing, IceRing, FlameRing, ThunderRing
            };

            // Unlike EquipItems, this array has no explicit size, so its count of 42 comes from
            // the initializer.
            BagItems = new string[]{
                SkillDash, SkillDoubleJump, SkillSlash, SkillShield, SkillSuperJump, 
                Map, JailKey, Gear, Urn, SpiritBell, Torch, FlameFlower, CoolBoots, 
                MagicCompost, ElfEye, BreathingPocket, MagicRaincoat, FuseBox, 
                FireExtinguisher, MagicBottle, InsulatingSuit, ElfShoose, Raft, 
                RoninNote, Compass, ClayDoll, GaiaTear, InfinityFlame, AirFlower, 
                HollySoul, MoonCrystal, EarthMirror, AquaMirror, FireMirror, AirMirror, 
                StonekeyP, StonekeyL, StonekeyA, StonekeyY, StonekeyO, StonekeyN, StonekeyE
            };

            // Bag ids left out of this set, such as Torch or Compass, keep the equip button, which
            // routes them to CBagItemManager.EquipItem. HunterSword is the only EquipItems id
            // included.
            CannotEquipItems = new HashSet<string>();
            CannotEquipItems.Add(SkillDash);
            CannotEquipItems.Add(SkillDoubleJump);
            CannotEquipItems.Add(SkillSlash);
            CannotEquipItems.Add(SkillShield);
            CannotEquipItems.Add(SkillSuperJump);
            CannotEquipItems.Add(Map);
            CannotEquipItems.Add(JailKey);
            CannotEquipItems.Add(Gear);
            CannotEquipItems.Add(Urn);
            CannotEquipItems.Add(FlameFlower);
            CannotEquipItems.Add(FuseBox);
            CannotEquipItems.Add(MagicBottle);
            CannotEquipItems.Add(Raft);
            CannotEquipItems.Add(RoninNote);
            CannotEquipItems.Add(MoonCrystal);

            CannotEquipItems.Add(Crystal1);
            CannotEquipItems.Add(Crystal2);
            CannotEquipItems.Add(Crystal3);
            CannotEquipItems.Add(Crystal4);
            CannotEquipItems.Add(Crystal5);

            CannotEquipItems.Add(StonekeyP);
            CannotEquipItems.Add(StonekeyL);
            CannotEquipItems.Add(StonekeyA);
            CannotEquipItems.Add(StonekeyY);
            CannotEquipItems.Add(StonekeyO);
            CannotEquipItems.Add(StonekeyN);
            CannotEquipItems.Add(StonekeyE);

            CannotEquipItems.Add(HunterSword);
            CannotEquipItems.Add(Sp);
            CannotEquipItems.Add(Mp);
            CannotEquipItems.Add(Exp);
            CannotEquipItems.Add(Arrow);
            CannotEquipItems.Add(Bomb);

            SkillItems = new HashSet<string>();
            SkillItems.Add(SkillDash);
            SkillItems.Add(SkillDoubleJump);
            SkillItems.Add(SkillSlash);
            SkillItems.Add(SkillShield);
            SkillItems.Add(SkillSuperJump);

            AllSpUps = new HashSet<string>();
            AllSpUps.Add("SP_A0");
            AllSpUps.Add("SP_A1");
            AllSpUps.Add("SP_A2");
            AllSpUps.Add("SP_A3");
            AllSpUps.Add("SP_A4");
            AllSpUps.Add("SP_A5");
            AllSpUps.Add("SP_A6");
            AllSpUps.Add("SP_A7");

            AllHpUps = new HashSet<string>();
            AllHpUps.Add("HP_A0");
            AllHpUps.Add("HP_A1");
            AllHpUps.Add("HP_A2");
            AllHpUps.Add("HP_A3");
            AllHpUps.Add("HP_A4");
            AllHpUps.Add("HP_A5");
            AllHpUps.Add("HP_A6");
            AllHpUps.Add("HP_A7");

            // The explicit size of 42 makes the compiler reject an initializer of any other
            // length, keeping the tutorial grid at six rows of seven like BagItems.
            TutorialBagItems = new string[42] {
                Crystal1, Crystal2, Crystal3, Crystal4, Crystal5, 
                "EmptySlot6", "EmptySlot7", "EmptySlot8", "EmptySlot9", "EmptySlot10", 
                "EmptySlot11", "EmptySlot12", "EmptySlot13", "EmptySlot14", "EmptySlot15", 
                "EmptySlot16", "EmptySlot17", "EmptySlot18", "EmptySlot19", "EmptySlot20", 
                "EmptySlot21", "EmptySlot22", "EmptySlot23", "EmptySlot24", "EmptySlot25", 
                "EmptySlot26", "EmptySlot27", "EmptySlot28", "EmptySlot29", "EmptySlot30", 
                "EmptySlot31", "EmptySlot32", "EmptySlot33", "EmptySlot34", "EmptySlot35", 
                "EmptySlot36", "EmptySlot37", "EmptySlot38", "EmptySlot39", "EmptySlot40", 
                "EmptySlot41", "EmptySlot42"
            };
        }

    }
}
