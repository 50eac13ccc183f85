/*
 * Registers custom cards and sigils with the game through the API and Infiniscryption spell
 * libraries. Each Add method reads a PNG from an Artwork folder beside the plugin DLL, decodes it
 * into a texture, and passes it with stats, meta categories, temple and abilities to NewCard.Add.
 * Each Create method builds an AbilityInfo with rulebook text and an icon sprite cut from its
 * texture, wraps it in a NewAbility bound to a behaviour type, and stores the resulting Ability
 * value in that type's static ability field. Cards list abilities by reading those static fields,
 * so a sigil's Create method must run before any Add method that uses it, as AddMrBomb does with
 * Bombthrower.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using System.IO;
using APIPlugin;
using BepInEx;
using HarmonyLib;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using Infiniscryption.Spells;
using Infiniscryption.Spells.Sigils;
using Sigils = Infiniscryption.Spells.Sigils;

namespace Act2Expansion;

public partial class Plugin : BaseUnityPlugin
{
    /// <summary>
    /// Registers a 1 power, 1 health Tech creature whose only sigil is Bombthrower, so
    /// CreateBombthrower has to have run first or the list holds whatever Bombthrower.ability held
    /// before.
    /// </summary>
    private void AddMrBomb()
    {
        // These meta categories put the card in the GBC playable pool and the Part 3 random pool;
        // the spell cards below reuse the same pair inline.
        List<CardMetaCategory> meta = new List<CardMetaCategory>()
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.Part3Random
        };
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            Bombthrower.ability
        };
        // Info.Location is this plugin's DLL path; removing the file name "LorsaNix.dll" leaves
        // its folder, so the Artwork folder must sit beside the DLL. If the DLL is renamed,
        // Replace finds nothing and the path points inside the DLL file itself.
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/mrbomb.png"));
        // The 2 by 2 size is only a starting size, because LoadImage replaces the texture's size
        // and pixels with those of the decoded PNG.
        Texture2D artwork = new Texture2D(2, 2);
        // File.ReadAllBytes throws if the PNG is missing, so a missing art file stops this method
        // before NewCard.Add is reached.
        ImageConversion.LoadImage(artwork, tex);
        // The false flag, unlike the true passed by the spell cards, leaves this as an ordinary
        // creature card.
        NewCard.Add("MrBomb", "Mr Bomb", 1, 1, meta, DiskCardGame.CardComplexity.Simple, CardTemple.Tech, "E", false, 0, 0, 3, null, DiskCardGame.SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Registers an Advanced Wizard spell whose effect comes from the Statsupspell sigil.
    /// </summary>
    private void AddBuffSpellCard()
    {
        // Costs live in their own lists, so the spell costs only this one orange gem.
        List<GemType> gems = new List<GemType>()
        {
            GemType.Orange
        };
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            Statsupspell.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/buffspell.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // The true flag, 0 power and 0 health and the spell stat icon mark this as a spell. The
        // single orange gem in gems is its gem cost, and the targeted special ability lets the player
        // pick a slot for the buff.
        NewCard.Add("BuffSpell", "Stim Spell", 0, 0, new List<CardMetaCategory> { CardMetaCategory.GBCPlayable, CardMetaCategory.Part3Random }, DiskCardGame.CardComplexity.Advanced, CardTemple.Wizard, "e", true, 0, 0, 0, gems, Sigils.GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.TargetedSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Same layout as the stim spell, but with a blue gem cost, the Meteorspell sigil and different
    /// artwork.
    /// </summary>
    private void AddMeteorSpellCard()
    {
        List<GemType> gems = new List<GemType>()
        {
            GemType.Blue
        };
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            Meteorspell.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/meteorspell.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // Lists the global spell ability instead of the targeted one, so, by contrast with the
        // slot-picking spells, it acts without a chosen slot.
        NewCard.Add("MeteorSpell", "Meteor Shower", 0, 0, new List<CardMetaCategory> { CardMetaCategory.GBCPlayable, CardMetaCategory.Part3Random }, DiskCardGame.CardComplexity.Advanced, CardTemple.Wizard, "e", true, 0, 0, 0, gems, Sigils.GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.GlobalSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Registered under the name TransformSpell although the method and artwork use stoat names;
    /// other code looking the card up must use TransformSpell.
    /// </summary>
    private void AddStoatedSpellCard()
    {
        List<GemType> gems = new List<GemType>()
        {
            GemType.Green
        };
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            TurntoStoat.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/stoated.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // Targeted like the stim spell, with a green gem cost and the TurntoStoat sigil.
        NewCard.Add("TransformSpell", "Transform", 0, 0, new List<CardMetaCategory> { CardMetaCategory.GBCPlayable, CardMetaCategory.Part3Random }, DiskCardGame.CardComplexity.Advanced, CardTemple.Wizard, "e", true, 0, 0, 0, gems, Sigils.GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.TargetedSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Registers the ColorSpell card, shown as Colorbomb, with the Diespell sigil.
    /// </summary>
    private void AddDieSpellCard()
    {
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            Diespell.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/death.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // The meta category list is empty and the gem list null, so none of the pools used by the
        // other cards include it and it has no gem cost.
        NewCard.Add("ColorSpell", "Colorbomb", 0, 0, new List<CardMetaCategory> { }, DiskCardGame.CardComplexity.Advanced, CardTemple.Wizard, "e", true, 0, 0, 0,null, Sigils.GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.TargetedSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Registers ChaosSpell, shown as Graveyard, an Undead spell carrying the ChaosOrb sigil.
    /// </summary>
    private void AddChaosOrb()
    {
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            ChaosOrb.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/chaosorb.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // Besides the playable and random pools it also joins GBCPack, and the 2 sits where the
        // other spells pass 0 in the second of the three numeric slots after the spell flag.
        NewCard.Add("ChaosSpell", "Graveyard", 0, 0, new List<CardMetaCategory> { CardMetaCategory.Part3Random, CardMetaCategory.GBCPlayable, CardMetaCategory.GBCPack }, DiskCardGame.CardComplexity.Advanced, CardTemple.Undead, "e", true, 0,2, 0, null, Sigils.GlobalSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.GlobalSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Registers the Elkbait card, shown as Bait, a Nature spell with the ElkBaitSpell sigil.
    /// </summary>
    private void AddElkBait()
    {
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            ElkBaitSpell.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/elk_bait.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // Takes its stat icon from the targeted spell ability but its special ability from the
        // global one, and passes 4 in the first numeric slot after the spell flag.
        NewCard.Add("Elkbait", "Bait", 0, 0, new List<CardMetaCategory> { CardMetaCategory.Part3Random, CardMetaCategory.GBCPlayable, CardMetaCategory.GBCPack }, DiskCardGame.CardComplexity.Advanced, CardTemple.Nature, "e", true, 4,0, 0, null, Sigils.TargetedSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.GlobalSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Registers a Tech spell with the Byteflip sigil, in the same three pools as the graveyard and
    /// bait cards.
    /// </summary>
    private void AddByteFlipSpell()
    {
        List<Ability> abilities = new List<DiskCardGame.Ability>
        {
            Byteflip.ability
        };
        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/Byteflip.png"));
        Texture2D artwork = new Texture2D(2, 2);
        ImageConversion.LoadImage(artwork, tex);
        // Uses the targeted spell ability for both its stat icon and its special ability, and
        // passes 2 in the third numeric slot after the spell flag, as MrBomb passes 3.
        NewCard.Add("ByteFlipSpell", "Byte Flip", 0, 0, new List<CardMetaCategory> { CardMetaCategory.Part3Random, CardMetaCategory.GBCPlayable, CardMetaCategory.GBCPack }, DiskCardGame.CardComplexity.Advanced, CardTemple.Tech, "e", true, 0, 0, 2, null, Sigils.TargetedSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier> { Sigils.TargetedSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, artwork, null, null, null, null, null, null);
    }

    /// <summary>
    /// Builds the Wall Builder sigil and returns it; the same texture serves as both the pixel icon
    /// and the NewAbility texture.
    /// </summary>
    private NewAbility CreateWallbuilder()
    {

        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/wallbuilder.png"));
        Texture2D tex2D = new Texture2D(2, 2);
        ImageConversion.LoadImage(tex2D, tex);
        // The rect spans the whole decoded image, the pivot is its centre, and 100 pixels map to
        // one world unit.
        Sprite spriteIcon = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(.5f, .5f), 100);
        // AbilityInfo is a ScriptableObject, so it is made through CreateInstance rather than new.
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.powerLevel = 5;
        info.rulebookName = "Wall Builder";
        info.rulebookDescription = "[creature] Creates 2 Walls on either Side of itself.";
        // Part1Modular is the only meta category given to each sigil in this class.
        info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Modular };
        info.pixelIcon = spriteIcon;
        // Binds the info to the WallBuilder behaviour type, so cards carrying this sigil run that
        // class.
        var newAbility = new NewAbility(info, typeof(WallBuilder), tex2D);
        // Stores the assigned Ability value where cards and the behaviour class can read it.
        WallBuilder.ability = newAbility.ability;
        return newAbility;
    }
    /// <summary>
    /// Same steps as CreateWallbuilder with the bomb thrower art, text and behaviour type.
    /// </summary>
    private NewAbility CreateBombthrower()
    {

        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/bombthrower.png"));
        Texture2D tex2D = new Texture2D(2, 2);
        ImageConversion.LoadImage(tex2D, tex);
        Sprite spriteIcon = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(.5f, .5f), 100);
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.powerLevel = 5;
        info.rulebookName = "Bomb Thrower";
        info.rulebookDescription = "[creature] Throws a Bomb in front of itself.";
        info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Modular };
        info.pixelIcon = spriteIcon;
        var newAbility = new NewAbility(info, typeof(Bombthrower), tex2D);
        // AddMrBomb reads this field, so it holds the right value only after this line has run.
        Bombthrower.ability = newAbility.ability;
        return newAbility;
    }

    //Move
    private NewAbility CreatePayenergytomove()
    {

        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/activestrafe.png"));
        Texture2D tex2D = new Texture2D(2, 2);
        ImageConversion.LoadImage(tex2D, tex);
        Sprite spriteIcon = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(.5f, .5f), 100);
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        // Marks the sigil as activated, unlike Wall Builder and Bomb Thrower, which leave the flag
        // unset.
        info.activated = true;
        info.powerLevel = 5;
        info.rulebookName = "Activate to move";
        info.rulebookDescription = "Pay 2 Energy for [creature] to move 1 Space.";
        info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Modular };
        info.pixelIcon = spriteIcon;
        var newAbility = new NewAbility(info, typeof(ActivatedMove), tex2D);
        ActivatedMove.ability = newAbility.ability;
        return newAbility;
    }
    /// <summary>
    /// Activated sigil bound to ActivatedBlood; its rulebook text describes sacrificing a card for
    /// 1 power.
    /// </summary>
    private NewAbility CreatePayBloodforBuff()
    {

        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/activeblood.png"));
        Texture2D tex2D = new Texture2D(2, 2);
        ImageConversion.LoadImage(tex2D, tex);
        Sprite spriteIcon = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(.5f, .5f), 100);
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        // Set before the NewAbility is built, so the info is already marked activated when it is
        // registered.
        info.activated = true;
        info.powerLevel = 5;
        info.rulebookName = "Activate to Attack";
        info.rulebookDescription = "Sacrifice a Card for [creature] to gain 1 Power.";
        info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Modular };
        info.pixelIcon = spriteIcon;
        var newAbility = new NewAbility(info, typeof(ActivatedBlood), tex2D);
        ActivatedBlood.ability = newAbility.ability;
        return newAbility;
    }

    /// <summary>
    /// Activated sigil bound to ActivatedBones with its own art; the steps match the other two
    /// activated sigils.
    /// </summary>
    private NewAbility CreatePayBonesforHeal()
    {

        var tex = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/activatedbone.png"));
        Texture2D tex2D = new Texture2D(2, 2);
        ImageConversion.LoadImage(tex2D, tex);
        Sprite spriteIcon = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(.5f, .5f), 100);
        AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.activated = true;
        info.powerLevel = 5;
        info.rulebookName = "Activate to Heal";
        info.rulebookDescription = "Pay 2 Bones for [creature] to Heal.";
        info.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Modular };
        info.pixelIcon = spriteIcon;
        var newAbility = new NewAbility(info, typeof(ActivatedBones), tex2D);
        // As with the other sigils, cards that list ActivatedBones.ability must be built after
        // this assignment.
        ActivatedBones.ability = newAbility.ability;
        return newAbility;
    }
}
