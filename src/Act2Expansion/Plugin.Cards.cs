/*
 * Registers a set of custom cards with the card API, each from its own private method that follows
 * the same steps. Each method builds a list of meta categories and a list of sigils, then loads a
 * PNG from the mod's Artwork folder into a texture. It then calls NewCard.Add once with a long
 * positional argument list that carries the internal name, display name, numbers, lists and
 * texture. Phoenix and Ash refer to each other by their internal name strings, so those names must
 * stay in step across the two methods.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using System;
using System.Runtime;
using static DiskCardGame.Ability;
using DiskCardGame;
using APIPlugin;
using BepInEx;
using UnityEngine;
using System.IO;
using Infiniscryption.Spells.Sigils;
namespace Act2Expansion
{
    public partial class Plugin : BaseUnityPlugin
    {

        /// <summary>
        /// Registers the card with internal name Bone_Crypt; its only sigil is the value in
        /// Crypt.ability at the moment this method runs.
        /// </summary>
        private void AddCrypt() 
        {
            // Meta categories control which pools and packs the card is offered from; every method
            // builds a fresh list rather than sharing one.
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack
            };

            List<Ability> abilities = new List<Ability>()
            {
               Crypt.ability
            };

            // The mod folder is found by removing "LorsaNix.dll" from the plugin's own file path.
            // This depends on the assembly keeping that exact file name. If it is renamed, Replace
            // removes nothing, the path is built under the dll path itself, and the file read
            // below throws.
            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/crypt_card.png");
            // File.ReadAllBytes throws if the image is missing. Nothing here catches that, so the
            // exception leaves the method before NewCard.Add and the card is never registered.
            byte[] b = File.ReadAllBytes(path);
            // The 2x2 size is only a starting size: Unity's LoadImage replaces the texture's
            // dimensions and pixels with those of the decoded PNG.
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            // NewCard.Add takes every value by position, so one extra or missing null shifts each
            // later value into a different parameter. This line's shape is the template the other
            // methods repeat.
            NewCard.Add("Bone_Crypt", "Crypt", 0, 3, meta, CardComplexity.Simple, CardTemple.Undead, "thing.", false, 0, 4, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);

        }
        /// <summary>
        /// Registers the Disturbed Grave card. It follows the same steps as AddCrypt but uses the
        /// Gravestone sigil and its own artwork.
        /// </summary>
        private void AddGravestone()
        {
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack
            };

            List<Ability> abilities = new List<Ability>()
            {
               Gravestone.ability
            };

            // The folder is found the same way as for the crypt art, so it depends on the same
            // assembly file name.
            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/disturbedgrave.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            NewCard.Add("Gravestone", "Disturbed Grave", 0, 2, meta, CardComplexity.Simple, CardTemple.Undead, "thing.", false, 0, 2, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
         
        }
        /// <summary>
        /// Registers Galaxy Mage, the only card here that passes a gem list instead of null in that
        /// argument slot.
        /// </summary>
        private void AddUniverseMage()
        {
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack
            };

            List<Ability> abilities = new List<Ability>()
            {
               SoaringSkyes.ability
            };

            // The list holds a single orange gem and is passed into the slot where every other
            // card in this file passes null.
            List<GemType> gems = new List<GemType>();
            gems.Add(GemType.Orange);
            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/universemage.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            NewCard.Add("UniverseMage", "Galaxy Mage", 1, 2, meta, CardComplexity.Simple, CardTemple.Wizard, "thing.", false, 0, 0, 0, gems, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }

        /// <summary>
        /// Registers the BO0MB0MB! card with internal name Explosiondropbomb, carrying the
        /// DieThenExplode sigil.
        /// </summary>
        private void AddExplosion()
        {

            // The category list is empty, so unlike most cards here it is placed in none of the
            // Part3Random, GBCPack or Part1Rulebook categories.
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {

            };

            List<Ability> abilities = new List<Ability>()
            {
                DieThenExplode.ability
            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/explodedropbomb.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            NewCard.Add("Explosiondropbomb", "BO0MB0MB!", 0, 3,meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }

        /// <summary>
        /// Registers Dr0pB0mb under internal name DropBomb, again with no meta categories.
        /// </summary>
        private void AddDropBomb()
        {

            // The empty list is deliberate in shape, matching AddExplosion; adding categories here
            // would put the card into those pools.
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
            };

            List<Ability> abilities = new List<Ability>()
            {
                SkyBombDrop.ability
            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/dropbomb.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            NewCard.Add("DropBomb", "Dr0pB0mb", 0, 3, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }

        /// <summary>
        /// Registers Dr0pCag3, the only card in this file with two custom sigils. It also passes 6
        /// in the slot where the others pass 0.
        /// </summary>
        private void AddDropCage()
        {

            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack,
                CardMetaCategory.Part1Rulebook
            };

            // The sigils are listed in this order and passed to the card as given.
            List<Ability> abilities = new List<Ability>()
            {
                DropBombs.ability,
                SoaringSkyes.ability
            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/dropcage.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            NewCard.Add("DropCage", "Dr0pCag3", 1, 5, meta, CardComplexity.Simple, CardTemple.Tech, "thing.", false, 0, 0, 6, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }

        /// <summary>
        /// Registers a spell-style card whose stat icon and special ability both come from the
        /// Infiniscryption spells library.
        /// </summary>
        private void AddByteAmbidexBoon()
        {
            // DiskCardGame.Ability is the same type the other methods refer to simply as Ability.
            List<DiskCardGame.Ability> abilities = new List<DiskCardGame.Ability>()
            {
                AmbidexBoon.ability
            };
            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/ambidextrous_boon_spell.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);

            List<CardMetaCategory> metaCategories = new List<DiskCardGame.CardMetaCategory>()
            {
                CardMetaCategory.GBCPack,
                CardMetaCategory.Part3Random,
                CardMetaCategory.Part1Rulebook
            };
            // Both the stat icon type and the special ability id are read from
            // TargetedSpellAbility.Instance, so that instance must exist when this runs. Unlike
            // the other cards, this call passes true and the Advanced complexity.
            NewCard.Add("AmbidexBoon", "Boon of the Ambidextrous", 0, 0, metaCategories, CardComplexity.Advanced, CardTemple.Nature, "e", true, 1, 0, 0, null, TargetedSpellAbility.Instance.statIconInfo.iconType, null, null, null, abilities, null, new List<SpecialAbilityIdentifier>() { TargetedSpellAbility.Instance.id }, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }
        /// <summary>
        /// Registers Phoenix with two built-in sigils and links it to Ash through an
        /// IceCubeIdentifier.
        /// </summary>
        private void AddPhoenix()
        {

            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack,
                CardMetaCategory.Part1Rulebook
            };

            // The IceCube sigil works together with the IceCubeIdentifier passed below, which
            // names Ash as the card linked to Phoenix.
            List<Ability> abilities = new List<Ability>()
            {
                Ability.ExplodeOnDeath,
                Ability.IceCube

            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/Phoenix.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            // The string "Ash" must match the internal name passed in AddAsh. If either changes
            // alone, the link points at a card name that no longer exists.
            NewCard.Add("Phoenix", "Phoenix", 2, 3, meta, CardComplexity.Simple, CardTemple.Nature, "Fuck.", false, 2, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, new IceCubeIdentifier("Ash"), null);
        }

        /// <summary>
        /// Registers Ash, which is only in the rulebook category and links back to Phoenix through
        /// an EvolveIdentifier.
        /// </summary>
        private void AddAsh()
        {
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part1Rulebook
            };

            List<Ability> abilities = new List<Ability>()
            {
                Ability.DrawCopyOnDeath
            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/Ash.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            // "Phoenix" must match Phoenix's internal name. The identifier sits one slot earlier
            // than Phoenix's IceCubeIdentifier, so the two are in different parameters.
            NewCard.Add("Ash", "Ash", 0, 3, meta, CardComplexity.Simple, CardTemple.Undead, "Ash.", false, 0, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, new EvolveIdentifier("Phoenix", 2), null, null);
        }

        /// <summary>
        /// Registers Mox Fox with the built-in Flying sigil.
        /// </summary>
        private void AddMoxfox()
        {
            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack
            };

            List<Ability> abilities = new List<Ability>()
            {
                Ability.Flying
            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/moxfox.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            NewCard.Add("MoxFox", "Mox Fox", 1, 1, meta, CardComplexity.Simple, CardTemple.Nature, "A sly fox.", false, 1, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }

        /// <summary>
        /// Registers Snail, whose only sigil is the custom ActivatedMove ability.
        /// </summary>
        private void AddSnail()
        {

            List<CardMetaCategory> meta = new List<CardMetaCategory>()
            {
                CardMetaCategory.Part3Random,
                CardMetaCategory.GBCPack
            };

            List<Ability> abilities = new List<Ability>()
            {
                ActivatedMove.ability
            };

            string path = Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/snail.png");
            byte[] b = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(b);


            // As with every card here, the texture loaded above is passed in the same fixed
            // position after the run of nulls.
            NewCard.Add("Snail", "Snail", 1, 5, meta, CardComplexity.Simple, CardTemple.Nature, "snail :).", false, 2, 0, 0, null, SpecialStatIcon.None, null, null, null, abilities, null, null, null, null, null, null, false, false, null, null, null, null, tex, null, null, null, null, null, null);
        }
    }

}
