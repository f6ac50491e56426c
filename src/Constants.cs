/*
 * Holds the game's fixed tuning values and lookup tables in one static class. CurrentUpgrades
 * passes FLEX, EXPLONENT and MULTIPLIER to Utilities.ChangeDecreasingRate whenever a body trait is
 * raised. STORE_DATA pairs each integer key with a StoreData built from an ordered list of upgrade
 * types. UPGRADE_DETAILS maps each upgrade type to its FullUpgrade record, and every type named in
 * a store list has an entry there. The dictionaries are static readonly, so the references are
 * fixed but any caller can still change their contents at run time.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Constants
{
    /// <summary>
    /// A const like this is copied into each use at compile time, unlike the static readonly tables
    /// below, which are built once before the class is first used.
    /// </summary>
    public const int BOUNCES = 3;

    /// <summary>
    /// Passed as the flex argument of Utilities.ChangeDecreasingRate, together with the next two
    /// constants, each time a permanent or temporary body trait is raised.
    /// </summary>
    public const float FLEX = 30;
    public const float EXPLONENT = 0.85f;
    /// <summary>
    /// Multiplier argument of the same call; changing any of these three alters only future trait
    /// gains, not totals already stored in CurrentUpgrades.
    /// </summary>
    public const float MULTIPLIER = 0.1f;

    public const float WATER_SPACING = 1;

    public const float WATER_COLLIDER_MULT = 0.9f;
	public const float WATER_COLLIDER_SIZE = 0.9f;
	
	public const float WATER_SPRING_MULT = 0.6f;
	public const float WATER_SPRING_DIST = 0.6f;
    public const float WATER_SPRING_DAMP = 1;
    public const float WATER_SPRING_FREQ = 100;

    public const float POWER_LEVEL_MULTIPLIER = 15000;
    public const float POWER_LEVEL_BASE = 20000;
    

    /// <summary>
    /// Only Popularity has a default here, at 10. Looking up any other trait with the indexer
    /// throws KeyNotFoundException, so callers need TryGetValue or ContainsKey for the rest.
    /// </summary>
    public static readonly Dictionary<UpgradeTrait, float> DEFAULT_TRAIT_VALUES = new Dictionary<UpgradeTrait, float> {
		{ UpgradeTrait.Popularity  , 10 }
	};

    /// <summary>
    /// Only key 0 exists, so looking up any other key with the indexer throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<int, Vector3> POOL_LOCATIONS = new Dictionary<int, Vector3> {
		{0, new Vector3(16.15f, 4.35f, -7.25f)},
    };

    /// <summary>
    /// Keys run from 0 to 4, and each wraps an ordered list of upgrade types in a StoreData. The
    /// lists hold five entries at keys 0 and 1, then six, nine and eleven at keys 2, 3 and 4. Both
    /// diving-board upgrades appear in every list, and GallonOMayo appears at both key 3 and key 4.
    /// A key outside 0 to 4 throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<int, StoreData> STORE_DATA = new Dictionary<int, StoreData> {
		{0, new StoreData (new System.Collections.Generic.List<UpgradeType>{
			UpgradeType.DivingBoardLength, 
			UpgradeType.DivingBoardHeight, 
			UpgradeType.MilkShake, 
			UpgradeType.Candy, 
			UpgradeType.Celery, 
			})},
		{1, new StoreData (new System.Collections.Generic.List<UpgradeType>{
			UpgradeType.DivingBoardHeight, 
			UpgradeType.DivingBoardLength, 
			UpgradeType.MilkShake, 
			UpgradeType.Cheese, 
			UpgradeType.Celery, 
			})},

		{2, new StoreData (new System.Collections.Generic.List<UpgradeType>{
			UpgradeType.DivingBoardHeight, 
			UpgradeType.DivingBoardLength, 
			UpgradeType.CheeseBurger, 
			UpgradeType.Milk, 
			UpgradeType.Corn, 
			UpgradeType.BroteinShake,
			})},
		{3, new StoreData (new System.Collections.Generic.List<UpgradeType>{
			UpgradeType.DivingBoardHeight, 
			UpgradeType.DivingBoardLength, 
			UpgradeType.CheeseBurger, 
			UpgradeType.Milk, 
			UpgradeType.Corn, 
			UpgradeType.PowderedDonuts, 
			UpgradeType.TBoneSteak, 
			UpgradeType.GallonOMayo, 
			UpgradeType.Yogurt
			})},
		{4, new StoreData (new System.Collections.Generic.List<UpgradeType>{
			UpgradeType.DivingBoardHeight, 
			UpgradeType.DivingBoardLength, 
			UpgradeType.KingCholesterolBurger, 
			UpgradeType.HardBoiledEggs, 
			UpgradeType.Carrot, 
			UpgradeType.EnergyDrink, 
			UpgradeType.RackORibs, 
			UpgradeType.GallonOMayo, 
			UpgradeType.MixedVeggies, 
			UpgradeType.Espresso, 
			UpgradeType.DietarySupplements
			})},
		};

    
    /// <summary>
    /// Each FullUpgrade takes a leading integer, a category, the list of trait changes, a flavour
    /// line and a short effect label. Each of the five body traits has Permanent entries at +1, +2
    /// and +3, with leading values 3, 5 and 7, plus one Temporary +3 entry at 3. The two board
    /// entries are Enviromental at 5. The values are requested amounts: ApplyTraitUpgrade runs body
    /// traits through ChangeDecreasingRate, so "Width + 1" need not add exactly 1. Board traits are
    /// added as given, whatever their category.
    /// </summary>
    public static readonly Dictionary<UpgradeType, FullUpgrade> UPGRADE_DETAILS = new Dictionary<UpgradeType, FullUpgrade> {
        {UpgradeType.MilkShake, new FullUpgrade(
                3,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Width, 1)
                },
                "A lil' bit of milk, lil' bit of shake...",
                "Width + 1"
            )
        },
        {UpgradeType.Cheese, new FullUpgrade(
                3,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Height, 1)
                },
                "I've got American, or I've got 'Murican...",
                "Height + 1"
            )
        },
        {UpgradeType.CheeseBurger, new FullUpgrade(
                3,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Popularity, 1)
                },
                "People all 'bout healthy eating...",
                "Popularity + 1"
            )
        },
        {UpgradeType.BroteinShake, new FullUpgrade(
                3,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Strength, 1)
                },
                "Now with extra Brotein(TM), it's got what plants crave.",
                "Strength + 1"
            )
        },
		{UpgradeType.Yogurt, new FullUpgrade(
                3,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Agility, 1)
                },
                "So good, I could eat it like... erhm... candy.",
                "Agility + 1"
            )
        },

		{UpgradeType.Corn, new FullUpgrade(
                5,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Popularity, 2)
                },
                "Buy the corn, and I'll throw in the cob for free.",
                "Popularity + 2"
            )
        },
		{UpgradeType.Milk, new FullUpgrade(
                5,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Width, 2)
                },
                "It's hard to say no to meat between buns.",
                "Width + 2"
            )
        },
		{UpgradeType.KingCholesterolBurger, new FullUpgrade(
                5,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Height, 2)
                },
                "Just like mom used to make.",
                "Height + 2"
            )
        },
		{UpgradeType.Candy, new FullUpgrade(
                5,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Agility, 2)
                },
                "Probably sugar...",
                "Agility + 2"
            )
        },
		{UpgradeType.GallonOMayo, new FullUpgrade(
                5,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Strength, 2)
                },
                "Forks and kechup o'er dere.",
                "Strength + 2"
            )
        },
		
		{UpgradeType.Espresso, new FullUpgrade(
                7,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Width, 3)
                },
                "17-pounds of artery-clogging goodness.",
                "Width + 3"
            )
        },
		{UpgradeType.HardBoiledEggs, new FullUpgrade(
                7,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Height, 3)
                },
                "They're not so bad if you ignore the smell.",
                "Height + 3"
            )
        },
		{UpgradeType.Carrot, new FullUpgrade(
                7,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Popularity, 3)
                },
                "So fresh it's still got dirt on it.",
                "Popularity + 3"
            )
        },
		{UpgradeType.Celery, new FullUpgrade(
                7,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Agility, 3)
                },
                "This didn't fall off the back of a truck.",
                "Agility + 3"
            )
        },
		{UpgradeType.RackORibs, new FullUpgrade(
                7,
                UpgradeCategory.Permanent,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Strength, 3)
                },
                "Don't forget your moist towleet.",
                "Strength + 3"
            )
        },
		
		
		{UpgradeType.EnergyDrink, new FullUpgrade(
                3,
                UpgradeCategory.Temporary,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Width, 3)
                },
                "Spoon not included.",
                "Width + 3 for one turn"
            )
        },
		{UpgradeType.PowderedDonuts, new FullUpgrade(
                3,
                UpgradeCategory.Temporary,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Height, 3)
                },
                "The chunks are fruit... Probably.",
                "Height + 3 for one turn"
            )
        },
		{UpgradeType.MixedVeggies, new FullUpgrade(
                3,
                UpgradeCategory.Temporary,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Popularity, 3)
                },
                "More colors than a rainbow.",
                "Popularity + 3 for one turn"
            )
        },
		{UpgradeType.DietarySupplements, new FullUpgrade(
                3,
                UpgradeCategory.Temporary,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Agility, 3)
                },
                "Coffee makes me poop.",
                "Agility + 3 for one turn"
            )
        },
		{UpgradeType.TBoneSteak, new FullUpgrade(
                3,
                UpgradeCategory.Temporary,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.Strength, 3)
                },
                "Still legal in three states.",
                "Strength + 3 for one turn"
            )
        },
		
		{UpgradeType.DivingBoardHeight, new FullUpgrade(
                5,
                UpgradeCategory.Enviromental,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.BoardHeight, 1 )
                },
                "Get you a bigger splash.",
                "Board Height Extension"
            )
        },
		{UpgradeType.DivingBoardLength, new FullUpgrade(
                5,
                UpgradeCategory.Enviromental,
                new List<Upgrade> {
                    new Upgrade( UpgradeTrait.BoardLength, 1 )
                },
                "A 2x4 and some nails go a long way.",
                "Board Length Extension"
            )
        }
    };
}
