/*
 * Tracks accumulated trait bonuses in three tables: permanent body traits, temporary body traits
 * and per-level board traits. ApplyTraitUpgrade routes each change to one table, and the indexer
 * sums whichever tables contain a trait. LevelReset zeroes the board table and DayReset zeroes the
 * temporary table, each by replacing the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurrentUpgrades {
    private Dictionary<UpgradeTrait, float> permanentTraits = new Dictionary<UpgradeTrait, float> {
		{ UpgradeTrait.Height   , 0},
		{ UpgradeTrait.Width    , 0},
		{ UpgradeTrait.Agility  , 0},
		{ UpgradeTrait.Strength , 0},
		{ UpgradeTrait.Popularity  , 0}
	};

    private Dictionary<UpgradeTrait, float> temperaryTraits = new Dictionary<UpgradeTrait, float> {
		{ UpgradeTrait.Height   , 0},
		{ UpgradeTrait.Width    , 0},
		{ UpgradeTrait.Agility  , 0},
		{ UpgradeTrait.Strength , 0},
		{ UpgradeTrait.Popularity  , 0}
	};

    /// <summary>
    /// Holds only BoardHeight and BoardLength, so these two keys never mix with the body-trait
    /// tables.
    /// </summary>
    private Dictionary<UpgradeTrait, float> currentLevelTraits = new Dictionary<UpgradeTrait, float> {
		{ UpgradeTrait.BoardHeight   , 0},
		{ UpgradeTrait.BoardLength    , 0}
	};
    

    /// <summary>
    /// Returns the sum of the tables that hold the trait, so temporary bonuses add to permanent values.
    /// </summary>
    public float this[UpgradeTrait trait]
	{
		get
		{
			// A trait found in no table sums to 0; for example, Width at 2 permanent plus 1.5
			// temporary gives 3.5.
			float sum = 0;
			if (permanentTraits.ContainsKey(trait)) 
            {
				sum += permanentTraits[trait];
			}

			if (temperaryTraits.ContainsKey(trait)) 
            {
				sum += temperaryTraits[trait];
            }

			if (currentLevelTraits.ContainsKey(trait)) {
				sum += currentLevelTraits[trait];
			}


			return sum;
		}

	}

	public void ApplyTraitUpgrade(UpgradeTrait trait, float value, UpgradeCategory category)
	{
		if (trait == UpgradeTrait.BoardLength || trait == UpgradeTrait.BoardHeight) 
		{
			// Board traits skip both the category check and ChangeDecreasingRate, so a value of 1
			// adds exactly 1.
			currentLevelTraits[trait] += value;
			return;
		}


		if (category == UpgradeCategory.Permanent) 
        {
		// Adds whatever ChangeDecreasingRate returns for the current total, not the raw value; a
		// trait outside the five keys throws KeyNotFoundException.
		permanentTraits[trait] += Utilities.ChangeDecreasingRate(permanentTraits[trait], Constants.FLEX,  Constants.EXPLONENT, Constants.MULTIPLIER, value);

        } else 
		{
			temperaryTraits[trait] += Utilities.ChangeDecreasingRate(temperaryTraits[trait], Constants.FLEX,  Constants.EXPLONENT, Constants.MULTIPLIER, value);
		}
	}

	public void LevelReset() 
    {
        currentLevelTraits = new Dictionary<UpgradeTrait, float> {
		{ UpgradeTrait.BoardHeight   , 0},
		{ UpgradeTrait.BoardLength    , 0}
		};
    }

	public void DayReset() 
    {
        temperaryTraits = new Dictionary<UpgradeTrait, float> {
		{ UpgradeTrait.Height   , 0},
		{ UpgradeTrait.Width    , 0},
		{ UpgradeTrait.Agility  , 0},
		{ UpgradeTrait.Strength , 0},
		{ UpgradeTrait.Popularity  , 0}
	    };
    }

}
