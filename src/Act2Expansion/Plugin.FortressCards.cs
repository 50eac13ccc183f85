/*
 * Defines and registers eleven cards with the card API as private methods on the plugin class,
 * plus the behaviour that drives one card's variable attack. Each method builds its category,
 * trait, appearance and ability lists, reads one PNG from the Artwork folder next to the plugin's
 * dll, decodes it into a Texture2D and passes everything positionally to NewCard.Add. The methods
 * share no state beyond the plugin's Info.Location. Each one reads static ability values such as
 * PearlSigil2.ability or GlobalSpellAbility.Instance at the moment it runs, so those must already
 * be set. The Poltergeist card is the one case that creates its own special ability, through
 * PolterGeistBehavior, before registering.
 */
using BepInEx;
using UnityEngine;
using System.Collections.Generic;
using DiskCardGame;
using System.IO;
using BepInEx.Bootstrap;
using BepInEx.Logging;
using APIPlugin;
using Infiniscryption.Spells;
using Infiniscryption.Spells.Sigils;

namespace Act2Expansion
{
    public partial class Plugin : BaseUnityPlugin
    {
		private void AddPearl()
        {
			// These three categories recur on Pearl, Power Core and Magetosis; Poltergeist drops
			// GBCPack, and the Fortress and Jǫrmungandr pieces pass an empty list.
			List<CardMetaCategory> meta = new()
            {
				CardMetaCategory.GBCPlayable, CardMetaCategory.AscensionUnlock, CardMetaCategory.GBCPack
			};
			List<Ability> abilities = new()
			{
				PearlSigil2.ability
			};
			// Location is the full path of this plugin's dll. Removing "LorsaNix.dll" leaves its
			// folder, so this only works while the file keeps that exact name. Replace also
			// removes every other occurrence of that text in the path. ReadAllBytes throws if the
			// image is missing, which stops this card from being added.
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/pearl.png"));
			// The 2 by 2 size is only the starting allocation: LoadImage resizes the texture to
			// the PNG's own width and height as it decodes the bytes.
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			// The card takes its stat icon from the global spell ability and lists that ability's
			// id as its only special ability, the same pairing Power Core uses. Of the three
			// numbers after the false argument, only the middle one is set here, to 13.
			APIPlugin.NewCard.Add("Shining_Pearl", "Shining Pearl", 0, 0, meta, CardComplexity.Simple, CardTemple.Undead, "thing.", false, 0, 13, 0, null, GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new()
			{
				GlobalSpellAbility.Instance.id
			}, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}
		private void AddPowerCore()
		{
			List<CardMetaCategory> meta = new()
			{
				CardMetaCategory.GBCPlayable, CardMetaCategory.AscensionUnlock, CardMetaCategory.GBCPack
			};
			List<Ability> abilities = new()
			{
				PowerCore.ability
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/energycore.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			// Same argument layout as Shining Pearl, but in the Tech temple, with the power core
			// sigil, and with 6 in the third of those three numbers instead of 13 in the second.
			APIPlugin.NewCard.Add("Power_Core", "Power Core", 0, 0, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 6, null, GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new()
			{
				GlobalSpellAbility.Instance.id
			}, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}
		/// <summary>
		/// One of four Fortress pieces that all share the display name The Fortress, the same
		/// traits, the same appearance and Submerge. The outer two pair Submerge with Communion and
		/// pass 1 and 8; the middle two pair it with QuadrupleBones and pass 3 and 8.
		/// </summary>
		private void AddFortressLeftSide()
		{
			// An empty category list gives these pieces none of the categories the Pearl, Power
			// Core and Magetosis cards carry.
			List<CardMetaCategory> meta = new()
			{
			};
			// The traits are passed in a different argument position from the ability list.
			List<Trait> traits = new()
			{
				Trait.EatsWarrens, Trait.Giant,
			};
			// The appearance list goes in a later argument slot, after the two false flags.
			List<CardAppearanceBehaviour.Appearance> appearance = new()
			{
				CardAppearanceBehaviour.Appearance.TerrainLayout
			};
			List<Ability> abilities = new()
			{
				Ability.Communion, Ability.Submerge
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/fortressleftside.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			// The key is what tells this piece apart from the other three, since all four show the
			// same name.
			APIPlugin.NewCard.Add("Fortressleftside", "The Fortress", 1, 8, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, traits, null, abilities, null, null, null, null, null, null, false, false, appearance, null, null, null, imageTexture, null, null, null, null, null, null);
		}
		/// <summary>
		/// Left middle piece: identical to the right middle piece except for its key and artwork
		/// file.
		/// </summary>
		private void AddFortressLeftMid()
		{
			List<CardMetaCategory> meta = new()
			{
			};
			List<Trait> traits = new()
			{
				Trait.EatsWarrens, Trait.Giant,
			};
			List<CardAppearanceBehaviour.Appearance> appearance = new()
			{
				CardAppearanceBehaviour.Appearance.TerrainLayout
			};
			List<Ability> abilities = new()
			{
				Ability.QuadrupleBones, Ability.Submerge
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/fortressleftmid.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			APIPlugin.NewCard.Add("Fortressleftmid", "The Fortress", 3, 8, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, traits, null, abilities, null, null, null, null, null, null, false, false, appearance, null, null, null, imageTexture, null, null, null, null, null, null);
		}
		private void AddFortressRightMid()
		{
			List<CardMetaCategory> meta = new()
			{
			};
			List<Trait> traits = new()
			{
				Trait.EatsWarrens, Trait.Giant,
			};
			List<CardAppearanceBehaviour.Appearance> appearance = new()
			{
				CardAppearanceBehaviour.Appearance.TerrainLayout
			};
			List<Ability> abilities = new()
			{
				Ability.QuadrupleBones, Ability.Submerge
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/fortressrightmid.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			APIPlugin.NewCard.Add("Fortressrightmid", "The Fortress", 3, 8, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, traits, null, abilities, null, null, null, null, null, null, false, false, appearance, null, null, null, imageTexture, null, null, null, null, null, null);
		}
		/// <summary>
		/// Mirror of AddFortressLeftSide, with the same abilities and numbers.
		/// </summary>
		private void AddFortressRightSide()
		{
			List<CardMetaCategory> meta = new()
			{
			};
			List<Trait> traits = new()
			{
				Trait.EatsWarrens, Trait.Giant,
			};
			List<CardAppearanceBehaviour.Appearance> appearance = new()
			{
				CardAppearanceBehaviour.Appearance.TerrainLayout
			};
			List<Ability> abilities = new()
			{
				Ability.Communion, Ability.Submerge
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/fortressrightside.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			APIPlugin.NewCard.Add("Fortressrightside", "The Fortress", 1, 8, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, traits, null, abilities, null, null, null, null, null, null, false, false, appearance, null, null, null, imageTexture, null, null, null, null, null, null);
		}

		private void AddMagetosisCard()
        {
			List<CardMetaCategory> meta = new()
			{
				CardMetaCategory.GBCPlayable, CardMetaCategory.AscensionUnlock, CardMetaCategory.GBCPack
			};
			// Unlike every other card here, this one passes a gem list, holding one Blue gem, in
			// the slot where the others pass null.
			List<GemType> gems = new()
			{
				GemType.Blue,
			};
			// Two custom sigils, each read from its class's static ability field when this method
			// runs.
			List<Ability> abilities = new()
			{
				Magetosis.ability, CelularSigil.ability
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/magetosis.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			APIPlugin.NewCard.Add("MagetosisCard", "Magetosis", 1, 1, meta, CardComplexity.Simple, CardTemple.Wizard, "thing.", false, 0, 0, 0, gems, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}

		/// <summary>
		/// Head of a three-card serpent set. Only the head carries the two custom Jǫrmungandr
		/// abilities; the body carries DebuffEnemy and the tail carries none.
		/// </summary>
		private void AddJǫrmungandr()
        {
			List<CardMetaCategory> meta = new()
			{
			};
			List<Ability> abilities = new()
			{
				Jǫrmungandrmove.ability, JǫrmungandrKillHand.ability
			};
			// The file name contains the non-ASCII letter ǫ, so the artwork file on disk must
			// carry that exact character.
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/Jǫrmungandr_head.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			// The key keeps the ǫ while the display name uses a plain o, so any lookup by key must
			// use the ǫ spelling.
			APIPlugin.NewCard.Add("Jǫrmungandr", "Jormungandr", 8, 12, meta, CardComplexity.Simple, CardTemple.Nature, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}
		private void AddJǫrmungandrBody()
		{
			List<CardMetaCategory> meta = new()
			{
			};
			List<Ability> abilities = new()
			{
				Ability.DebuffEnemy
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/Jǫrmungandr _mid.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			// The body and tail keys share the head's ǫ spelling, while their display names are
			// just Body and Tail.
			APIPlugin.NewCard.Add("JǫrmungandrBody", "Body", 0, 10, meta, CardComplexity.Simple, CardTemple.Nature, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}

		private void AddJǫrmungandrTail()
		{
			List<CardMetaCategory> meta = new()
			{
			};
			List<Ability> abilities = new()
			{
			};
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/Jǫrmungandr_tail.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			APIPlugin.NewCard.Add("JǫrmungandrTail", "Tail", 0, 10, meta, CardComplexity.Simple, CardTemple.Nature, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}

		private void AddPoltergeist()
		{
			byte[] imageBytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/poltergeist.png"));
			Texture2D imageTexture = new Texture2D(2, 2);
			ImageConversion.LoadImage(imageTexture, imageBytes);
			// Each call builds a new StatIconInfo and a new special ability registration.
			NewSpecialAbility specialAbility = global::PolterGeistBehavior.InitStatIconAndAbility();
			// This id becomes the card's only special ability, and its iconType is passed as the
			// stat icon below, which ties the card to PolterGeistBehavior.
			List<SpecialAbilityIdentifier> PolterGeistSpecialAbility = new()
			{
				specialAbility.id
			};
			List<CardMetaCategory> meta = new()
			{
				CardMetaCategory.GBCPlayable, CardMetaCategory.AscensionUnlock
			};
			// No ability list is passed, so the card's effect comes only from the special ability.
			// The 3 sits in the same number slot where Shining Pearl has 13.
			APIPlugin.NewCard.Add("Poltergeist", "Poltergeist", 0, 3, meta, CardComplexity.Simple, CardTemple.Undead, "Thing.", false, 0, 3, 0, null, specialAbility.statIconInfo.iconType, null, null, null, null, null, PolterGeistSpecialAbility, null, null, null, null, false, false, null, null, null, null, imageTexture, null, null, null, null, null, null);
		}

	}

}

/// <summary>
/// The Poltergeist's attack: the number of empty slots on the side opposing it.
/// </summary>
public class PolterGeistBehavior : VariableStatBehaviour
{
	/// <summary>
	/// Registers the attack stat icon and the special ability that goes with it.
	/// </summary>
	public static NewSpecialAbility InitStatIconAndAbility()
	{
		// StatIconInfo is a ScriptableObject, which Unity creates through CreateInstance rather
		// than with new.
		StatIconInfo info = ScriptableObject.CreateInstance<StatIconInfo>();
		info.rulebookName = "Poltergeist";
		info.rulebookDescription = "The value represented with this sigil will be equal to the number of empty spaces on the opposing side of the board.";
		// The icon is flagged for the attack stat, the value the rulebook text describes.
		info.appliesToAttack = true;
		// The identifier pairs the plugin's id string with the name Poltergeist, and the behaviour
		// type passed here is the class whose GetStatValue supplies the number.
		return new NewSpecialAbility(typeof(PolterGeistBehavior), new SpecialAbilityIdentifier("lordarel.inscryption.act2expansion", "Poltergeist"), info);
	}

	/// <summary>
	/// Counts empty slots on the side opposite the card's owner: an opponent's card looks at the
	/// player's slots, and a player's card looks at the opponent's.
	/// </summary>
	protected override int GetStatValue()
	{
		List<CardSlot> opposingSlots = base.Card.OpponentCard ? Singleton<BoardManager>.Instance.PlayerSlotsCopy : Singleton<BoardManager>.Instance.OpponentSlotsCopy;
		// A slot counts as empty when its Card is null. For example, four opposing slots with one
		// card in them give an attack of 3, and a full side gives 0.
		return opposingSlots.FindAll((CardSlot slot) => slot.Card == null).Count;
	}
}
