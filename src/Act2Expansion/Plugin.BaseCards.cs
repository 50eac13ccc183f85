/*
 * Registers a set of custom cards with the card API, one private method per card. Each method
 * fills lists of meta categories, abilities and, where needed, gem costs, traits, special
 * abilities or appearance behaviours. It then loads that card's PNG from the Artwork folder beside
 * the plugin into a texture and passes everything positionally to APIPlugin.NewCard.Add. The only
 * shared input is the plugin's Info.Location, so these methods do not depend on each other's
 * order. A missing or unreadable art file throws before Add, which stops that one card from
 * registering.
 */
using BepInEx;
using System;
using System.Collections.Generic;
using DiskCardGame;
using System.IO;
using UnityEngine;
using APIPlugin;
using Infiniscryption.Spells;
using Infiniscryption.Spells.Sigils;
namespace Act2Expansion{
public partial class Plugin : BaseUnityPlugin
{
    private void Addallmoxmage()
    {
        // The categories decide where the card can be offered. GBCPlayable and AscensionUnlock
        // appear on most cards here, and only some cards add GBCPack.
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock,
            CardMetaCategory.GBCPack
        };
        List<Ability> abilities = new List<Ability>
        {
            Givediespell.ability
        };
        // The gem cost lists every gem type the card needs, here green, orange and blue. The
        // blood, bone and energy costs passed to Add are all zero, so the gems are the whole cost.
        List<GemType> gemtypes = new List<GemType>
        {
            GemType.Green,
            GemType.Orange,
            GemType.Blue
        };
        // Replace strips the plugin's file name from its full path to get the mod folder, and the
        // artwork path is relative to that folder. If the assembly is renamed, Replace changes
        // nothing and the path points inside a nonexistent "LorsaNix.dll" directory. ReadAllBytes
        // then throws and this card is never registered.
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/allmoxmage.png"));
        // The 2x2 size is only a starting size, because Unity's LoadImage resizes the texture to
        // the decoded PNG's dimensions. Every method below repeats this pattern.
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // Arguments run as internal name, shown name, attack, health, categories, complexity,
        // temple and description. A flag follows, then three integers for blood, bone and energy
        // cost, then the gem list. Here that gives a 2/4 card with a gem-only cost.
        APIPlugin.NewCard.Add("Colormagus", "Colormagus", 2, 4, list, CardComplexity.Simple, CardTemple.Wizard, "The all Powerful Colormagus.", false, 0, 0, 0, gemtypes, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddHyena()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock
        };
        List<Ability> abilities = new List<Ability>
        {
            ActivatedBones.ability
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/hyena.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // The cost integers 0, 7, 0 make this a 2/3 card costing 7 bones. That fits its Undead
        // temple, where bones are the cost resource.
        APIPlugin.NewCard.Add("Hyena", "Hyena", 2, 3, list, CardComplexity.Simple, CardTemple.Undead, "E", false, 0, 7, 0,null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddGhostViking()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock
        };
        List<Ability> abilities = new List<Ability>
        {
            Ability.GuardDog
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/ghost_viking.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // This is a 3/1 card that also costs 7 bones, with the GuardDog ability from the base
        // game.
        APIPlugin.NewCard.Add("Ghostviking", "Ghost Viking", 3, 1, list, CardComplexity.Simple, CardTemple.Undead, "E", false, 0, 7, 0,null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void Addcryptskeleton()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock,
            CardMetaCategory.GBCPack
        };
        // Both base-game abilities sit on the same card, so it carries two sigils at once.
        List<Ability> abilities = new List<Ability>
        {
            Ability.DrawRabbits,
            Ability.ExplodeOnDeath
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/cryptskeleton.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // This is a 1/2 card costing 4 bones.
        APIPlugin.NewCard.Add("cryptskeleton", "Crypt Skeleton", 1, 2, list, CardComplexity.Simple, CardTemple.Undead, "E", false, 0, 4, 0,null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddSubmarine()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock
        };
        List<Ability> abilities = new List<Ability>
        {
            Ability.Submerge
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/submergebot.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // The internal name "submarine" differs from the shown name, and lookups by name must use
        // the first argument. The cost integers 0, 0, 5 make this a 2/1 card costing 5 energy, in
        // the Tech temple.
        APIPlugin.NewCard.Add("submarine", "5ubmar1n3", 2, 1, list, CardComplexity.Simple, CardTemple.Tech, "E", false, 0, 0, 5,null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddToastqueen()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.AscensionUnlock,
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.GBCPack
        };
        List<Ability> abilities = new List<Ability>
        {
            ActivatedAnt.ability
        };
        // The Ant trait, the Ant special triggered ability and the Ants stat icon passed to Add
        // belong together. Base attack is 0 because the Ants icon supplies the attack the card
        // shows.
        List<Trait> traits = new List<Trait>
        {
            Trait.Ant
        };
        List<SpecialTriggeredAbility> saps = new List<SpecialTriggeredAbility>
        {
            SpecialTriggeredAbility.Ant
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/toasterqueen.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // This is a 0-attack, 2-health card costing 4 energy. The saps and traits lists fill the
        // slots just before abilities.
        APIPlugin.NewCard.Add("antbotqueen", "Ant-dr01d-Qu33n", 0, 2, list, CardComplexity.Simple, CardTemple.Tech, "E", false, 0, 0, 4, null, SpecialStatIcon.Ants, null, traits, saps, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddAntbot()
    {
        // An empty category list keeps this card out of every pool the other cards join through
        // GBCPlayable, AscensionUnlock or GBCPack.
        List<CardMetaCategory> list = new List<CardMetaCategory>{};

        List<Ability> abilities = new List<Ability>{};

        List<Trait> traits = new List<Trait>
        {
            Trait.Ant
        };
        List<SpecialTriggeredAbility> saps = new List<SpecialTriggeredAbility>
        {
            SpecialTriggeredAbility.Ant
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/antbot.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // The ant setup matches the queen's, but the card has 1 health and costs 2 energy. Its
        // internal name "antbot" is its lookup key.
        APIPlugin.NewCard.Add("antbot", "Ant-dr01d", 0, 1, list, CardComplexity.Simple, CardTemple.Tech, "E", false, 0, 0, 2, null, SpecialStatIcon.Ants, null, traits, saps, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddSnipemage()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock
        };
        List<Ability> abilities = new List<Ability>
        {
            Ability.DoubleStrike
        };
        // A single blue gem is the card's whole cost, since the three integer costs are zero.
        List<GemType> gemtypes = new List<GemType>
        {
            GemType.Blue
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/snipermage.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // This is a 1/1 card whose internal name contains a space. That key must be matched
        // exactly, space included.
        APIPlugin.NewCard.Add("sniper mage", "Homing Mage", 1, 1, list, CardComplexity.Simple, CardTemple.Wizard, "E.", false, 0, 0, 0, gemtypes, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddBloodcultist()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.GBCPlayable,
            CardMetaCategory.AscensionUnlock
        };
        List<Ability> abilities = new List<Ability>
        {
            ActivatedBlood.ability
        };
        // The card costs one orange gem, and its only ability comes from ActivatedBlood.
        List<GemType> gemtypes = new List<GemType>
        {
            GemType.Orange
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/bloodcultist.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // This is a 0/2 card, so it deals no damage unless its ability changes that.
        APIPlugin.NewCard.Add("Bloodcultist", "Blood Cultist", 0, 2, list, CardComplexity.Simple, CardTemple.Wizard, "E.", false, 0, 0, 0, gemtypes, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddWall()
    {
        // The empty list is still passed, so the abilities slot holds an empty list rather than
        // null.
        List<Ability> abilities = new List<Ability>
        {
        };
        // Terrain marks the card as terrain. DrawnTarotCard is a second trait passed alongside it.
        List<Trait> traits = new List<Trait>
        {
            Trait.Terrain,
            Trait.DrawnTarotCard
        };
        // TerrainLayout is a card appearance behaviour. It reaches Add through the slot right
        // after the two false flags.
        List<DiskCardGame.CardAppearanceBehaviour.Appearance> appearance = new List<CardAppearanceBehaviour.Appearance>
        {
            CardAppearanceBehaviour.Appearance.TerrainLayout
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/wall.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // The category list is created inline and empty, so like the antbot this card joins no
        // pool. This is a 0/2 card costing 1 energy, registered under the key "wall".
        APIPlugin.NewCard.Add("wall", "Wall", 0, 2, new List<CardMetaCategory>{}, CardComplexity.Simple, CardTemple.Tech, "E", false, 0, 0, 1, null, SpecialStatIcon.None, null, traits, null, abilities, null, null, null, null, null, null, false, false, appearance, null, null, null, cardArt, null, null, null, null, null, null);
    }
    private void AddWalldroid()
    {
        List<CardMetaCategory> list = new List<CardMetaCategory>
        {
            CardMetaCategory.AscensionUnlock,
            CardMetaCategory.GBCPlayable
        };
        // WallBuilder is this card's only ability.
        List<Ability> abilities = new List<Ability>
        {
            WallBuilder.ability
        };
        byte[] imagebytes = File.ReadAllBytes(Path.Combine(this.Info.Location.Replace("LorsaNix.dll", ""), "Artwork/walldroid.png"));
        Texture2D cardArt = new Texture2D(2,2);
        cardArt.LoadImage(imagebytes);
        // The internal key is "waldroid", spelled differently from the shown name "Wall-droid".
        // This is a 1/2 card costing 4 energy.
        APIPlugin.NewCard.Add("waldroid", "Wall-droid", 1, 2, list, CardComplexity.Simple, CardTemple.Tech, "E", false, 0, 0, 4, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, cardArt, null, null, null, null, null, null);
    }
}
}
