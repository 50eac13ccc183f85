/*
 * Registers the add-on's abilities and cards with the APIPlugin library when BepInEx starts the
 * plugin. Awake builds the abilities first and then the cards. Each of the two ability creators
 * here loads a PNG icon from an Artwork folder beside the plugin dll, fills an AbilityInfo, builds
 * a NewAbility with a behaviour type, and keeps the resulting Ability id in a static field on that
 * type. Card methods copy such static ids into their ability lists, so an ability's creator has to
 * run before any card that lists it. Every card method here also loads its own portrait from the
 * same folder and passes it, with stats, categories, gems and abilities, to NewCard.Add as
 * positional arguments.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using UnityEngine;
using DiskCardGame;
using System.IO;
using APIPlugin;
using BepInEx.Logging;

namespace Act2Expansion
{
    public partial class Plugin : BaseUnityPlugin
    {
        #region Ability Creation

        /// <summary>
        /// Builds the Meteors ability: it loads the icon, fills an AbilityInfo with the rulebook
        /// text, and hands both to NewAbility together with the Meteorspell type, whose code
        /// carries the effect. Awake discards the returned object, so the only lasting result is
        /// the id stored in Meteorspell.ability.
        /// </summary>
        private APIPlugin.NewAbility CreateMeteor()
        {
            // The folder is found by cutting "LorsaNix.dll" out of the add-on's own path. If the
            // file is renamed, Replace matches nothing and the artwork path points beneath the dll
            // itself, so the read fails. Replace also removes every match, including one inside a
            // folder name.
            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/meteorstormability.png");
            // ReadAllBytes throws if the file is missing. Nothing here catches the exception, so
            // it leaves Awake and every registration call after this one is skipped.
            var rawAbilityTexture = File.ReadAllBytes(filePath);
            // LoadImage resizes the texture to the decoded PNG, so the 2 by 2 size given here does
            // not last: a 32 by 32 file gives a 32 by 32 texture.
            var abilityTexture = new Texture2D(2, 2);
            ImageConversion.LoadImage(abilityTexture, rawAbilityTexture);
            // The rectangle covers the whole loaded texture, the pivot sits at its centre, and 100
            // pixels make one world unit, so a 32 pixel wide icon is 0.32 units wide.
            var icon = Sprite.Create(abilityTexture, new Rect(0f, 0f, abilityTexture.width, abilityTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.powerLevel = 5;
            info.rulebookName = "Meteors";
            info.rulebookDescription = "[creature] deals 1 Damage to every Card affected.";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            info.pixelIcon = icon;

            var newAbility = new APIPlugin.NewAbility(info, typeof(Meteorspell), abilityTexture);
            // The id only exists once NewAbility has been constructed. Storing it in a static
            // field lets the Meteorspell behaviour and card lists read it, and any code that reads
            // Meteorspell.ability before this line gets the field's earlier value.
            Meteorspell.ability = newAbility.ability;
            return newAbility;
        }

        /// <summary>
        /// Follows the same steps as CreateMeteor for the Gravestone ability, with PearlSigil2 as
        /// the behaviour type and its id kept in PearlSigil2.ability. Awake calls it last in the
        /// ability section.
        /// </summary>
        private APIPlugin.NewAbility CreatePearlSigil()
        {
            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/killcards.png");
            var rawAbilityTexture = File.ReadAllBytes(filePath);
            var abilityTexture = new Texture2D(2, 2);
            ImageConversion.LoadImage(abilityTexture, rawAbilityTexture);
            var icon = Sprite.Create(abilityTexture, new Rect(0f, 0f, abilityTexture.width, abilityTexture.height), new Vector2(0.5f, 0.5f), 100.0f);
            var info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.powerLevel = 5;
            info.rulebookName = "Gravestone";
            // This string is only what the rulebook shows. The kill rule and the Draugr and
            // Revenant exception take effect only as far as PearlSigil2's own code carries them
            // out.
            info.rulebookDescription = "When [creature] is played, every Card on your Side of the Board and in your Hand will die, unless you have 1 Draugr and 1 Revenant in the Center Slots of your field.";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            info.pixelIcon = icon;

            var newAbility = new APIPlugin.NewAbility(info, typeof(PearlSigil2), abilityTexture);
            PearlSigil2.ability = newAbility.ability;
            return newAbility;
        }

        #endregion

        /// <summary>
        /// Runs once, when BepInEx initialises the plugin component. Every registration happens
        /// here in a single pass. Abilities come first because each card method copies ability ids
        /// into its list at the moment it runs.
        /// </summary>
        private void Awake()
        {
            Log = base.Logger;
            // Same "LorsaNix.dll" stripping as the artwork paths, with the same dependence on the
            // file name.
            Directory = Info.Location.Replace("LorsaNix.dll", "");
            // This message is written before any registration, so seeing it in the log does not
            // show that the calls below succeeded.
            Logger.LogInfo("Loaded LorsaNix!");
            #region Abilities

            // A call that sets a static ability id has to come before any card method that reads
            // that id. CreateJǫrmungandrKillHand runs before AddEdaxio, which reads
            // JǫrmungandrKillHand.ability, and CreateDraugrSummon runs before AddTyrantDraugr,
            // which reads DraugrSummon.ability.
            CreateCryptSigil();
            CreatAmbiBoon();
            CreateChaosSpell();
            Createactivatedgivedeathspell();
            CreateDiespell();
            CreatTurnstoStoat();
            CreateStoated();
            CreateMeteor();
            Createstatsupspell();
            CreateEnergyforAnt();
            Createbyteflip();
            Createambidextrous();
            CreateWallbuilder(); //Wall Builder Sigil
            CreateSoaringSkyes();
            CreateDieThenExplode();
            CreateSoaringSkyBombDrop();
            CreateDropbombs();
            CreateJǫrmungandrmove();
            CreateJǫrmungandrKillHand();
            CreateElkBaitSpell();
            CreateMagetosigil();
            CreateCelularsigil();
            CreateGraveSigil();
            CreateRevenantSummon();
            CreatePowerCoreSigil();
            CreateDraugrSummon();
            CreatePearlSigil();
            #endregion
            #region Cards
            // Some creation calls sit among the cards. CreateEdaxioEgg and CreateEdaxioTorso run
            // before AddEdaxioEgg and AddTyrantsTorso, which read EdaxioEgg.ability and
            // EdaxioTorso.ability, so moving them below those card methods changes what the cards
            // receive.
            CreateEdaxioEgg();
            AddElkBait();
            AddMoxfox();
            Addallmoxmage();
            AddGhostViking();
            AddSubmarine();
            AddSnipemage();
            AddWall();
            AddWalldroid();
            CreateBombthrower();
            Addcryptskeleton();
            AddMrBomb();
            CreatePayenergytomove();
            AddSnail();
            CreatePayBloodforBuff();
            AddBloodcultist();
            CreatePayBonesforHeal();
            AddHyena();
            AddAntbot();
            AddToastqueen();
            AddPhoenix();
            AddAsh();
            AddBuffSpellCard();
            AddMeteorSpellCard();
            AddStoatedSpellCard();
            AddDieSpellCard();
            AddChaosOrb();
            AddByteFlipSpell();
            AddByteAmbidexBoon();
            AddUniverseMage();
            AddDropCage();
            AddDropBomb();
            AddExplosion();
            AddCrypt();
            AddPoltergeist();
            AddMagetosisCard();
            AddGravestone();
            AddPowerCore();
            AddPearl();
            CreateEdaxioTorso();
            AddJǫrmungandrBody();
            AddJǫrmungandrTail();
            AddJǫrmungandr();
            AddFortressLeftSide();
            AddFortressLeftMid();
            AddFortressRightMid();
            AddFortressRightSide();
            AddTyrantDraugr();
            AddTyrantRevenant();
            AddTyrantsHead();
            AddTyrantsHands();
            AddTyrantsTorso();
            AddTyrantsFeet();
            AddEdaxio();
            AddEdaxioEgg();
            AddGreenCultist();
            AddOrangeCultist();
            AddBlueCultist();
            #endregion
        }

        /// <summary>
        /// Registers the Bound Head card with stat values 0 and 2, three meta categories, a single
        /// Blue gem and no abilities. Its portrait comes from tyrant_head.png.
        /// </summary>
        private void AddTyrantsHead()
        {
            // GBCPack, GBCPlayable and Part3Random are given only to the four Tyrant body-part
            // cards. Every later card in this file passes an empty list in this slot instead.
            var meta = new List<CardMetaCategory>();
            meta.Add(CardMetaCategory.GBCPack);
            meta.Add(CardMetaCategory.GBCPlayable);
            meta.Add(CardMetaCategory.Part3Random);

            // The gem list goes in the slot after the three zero numbers. Head, Hands and Feet
            // each pass one gem of a different colour (Blue, Green and Orange), while Torso passes
            // null there.
            var gems = new List<GemType>();

            gems.Add(GemType.Blue);

            // Each card method reads its file and builds its texture afresh, and nothing is cached
            // between methods, so each portrait costs one disk read during Awake.
            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/tyrant_head.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            // NewCard.Add takes every field by position, so a value shifted by one slot lands in a
            // different parameter. The portrait sits in the slot right after the four nulls that
            // follow the two falses, and the remaining nulls and falses leave those parameters
            // unset.
            NewCard.Add("TyrantsHead",
                "Bound Head",
                0,
                2,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                gems,
                SpecialStatIcon.None,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Uses the same layout as AddTyrantsHead. Only the internal and display names, the artwork
        /// file and the Green gem differ.
        /// </summary>
        private void AddTyrantsHands()
        {
            var meta = new List<CardMetaCategory>();
            meta.Add(CardMetaCategory.GBCPack);
            meta.Add(CardMetaCategory.GBCPlayable);
            meta.Add(CardMetaCategory.Part3Random);

            var gems = new List<GemType>();

            gems.Add(GemType.Green);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/tyrant_hands.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("TyrantsHands",
                "Chained Hands",
                0,
                2,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                gems,
                SpecialStatIcon.None,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Unlike the other three body parts, Torso passes null for gems and fills the abilities
        /// slot instead, which is the fourth argument after SpecialStatIcon.None.
        /// </summary>
        private void AddTyrantsTorso()
        {
            var meta = new List<CardMetaCategory>();
            meta.Add(CardMetaCategory.GBCPack);
            meta.Add(CardMetaCategory.GBCPlayable);
            meta.Add(CardMetaCategory.Part3Random);

            var abilities = new List<Ability>();

            // Ability is an enum, so the id is copied into the list as the value it has when this
            // line runs. A later change to EdaxioTorso.ability would not reach this card.
            abilities.Add(EdaxioTorso.ability);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/tyrant_torso.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("TyrantsTorso",
                "Imprisoned Body",
                0,
                2,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                abilities,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Uses the same layout as AddTyrantsHead, with an Orange gem and tyrant_legs.png. The
        /// internal name says Feet while the displayed name says Legs.
        /// </summary>
        private void AddTyrantsFeet()
        {
            var meta = new List<CardMetaCategory>();
            meta.Add(CardMetaCategory.GBCPack);
            meta.Add(CardMetaCategory.GBCPlayable);
            meta.Add(CardMetaCategory.Part3Random);

            var gems = new List<GemType>();

            gems.Add(GemType.Orange);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/tyrant_legs.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("TyrantsFeet",
                "Tied Legs",
                0,
                2,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                gems,
                SpecialStatIcon.None,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Registers Edaxio with stat values 50 and 50, the largest in this file, and an empty
        /// category list. It carries two abilities: the game's own DrawCopy and the id held in
        /// JǫrmungandrKillHand.ability.
        /// </summary>
        private void AddEdaxio()
        {
            var meta = new List<CardMetaCategory>();

            var abilities = new List<Ability>();

            abilities.Add(Ability.DrawCopy);
            // This id is read now. Awake calls CreateJǫrmungandrKillHand in its ability section,
            // well before this method.
            abilities.Add(JǫrmungandrKillHand.ability);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/edaxio.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("Edaxio",
                "Edaxio, Lord and Savior of all mortals who roam this forsaken Place",
                50,
                50,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                abilities,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// The three cultist methods are identical apart from their internal name, displayed name
        /// and artwork file. Each gives stat values 0 and 1, an empty category list, no gems and no
        /// abilities.
        /// </summary>
        private void AddGreenCultist()
        {
            var meta = new List<CardMetaCategory>();

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/green_cultist.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("GreenCultist",
                "Sage of Emerald",
                0,
                1,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Same as AddGreenCultist, with the Sage of Ruby names and orange_cultist.png.
        /// </summary>
        private void AddOrangeCultist()
        {
            var meta = new List<CardMetaCategory>();

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/orange_cultist.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("OrangeCultist",
                "Sage of Ruby",
                0,
                1,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Same as AddGreenCultist, with the Sage of Sapphire names and blue_cultist.png.
        /// </summary>
        private void AddBlueCultist()
        {
            var meta = new List<CardMetaCategory>();

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/blue_cultist.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("BlueCultist",
                "Sage of Sapphire",
                0,
                1,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Registers a card with stat values 0 and 3 that carries the game's Submerge ability and
        /// the id from EdaxioEgg.ability. Its internal name is spelled Exadio_Egg, unlike the
        /// method and the artwork, so anything that finds this card by internal name must use that
        /// spelling.
        /// </summary>
        private void AddEdaxioEgg()
        {
            var meta = new List<CardMetaCategory>();

            var abilities = new List<Ability>();

            abilities.Add(Ability.Submerge);
            // EdaxioEgg.ability is copied here. Awake runs CreateEdaxioEgg at the top of its card
            // section, long before this method.
            abilities.Add(EdaxioEgg.ability);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/edaxio_egg.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("Exadio_Egg",
                "Egg",
                0,
                3,
                meta,
                CardComplexity.Simple,
                CardTemple.Wizard,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                abilities,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Registers one of the two cards displayed as Tyrant: stat values 4 and 4, the Nature
        /// temple rather than the Wizard temple used by the cards above, and
        /// QuadrupleStrike.ability as its only ability. Only the internal names TyrantRevenant and
        /// TyrantDraugr tell the two cards apart.
        /// </summary>
        private void AddTyrantRevenant()
        {
            var meta = new List<CardMetaCategory>();

            var abilities = new List<Ability>();

            abilities.Add(QuadrupleStrike.ability);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/BoneTyrantRight.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            // The artwork is BoneTyrantRight.png, while the Draugr card uses BoneTyrantLeft.png.
            // The two files are loaded separately, each in its own method.
            NewCard.Add("TyrantRevenant",
                "Tyrant",
                4,
                4,
                meta,
                CardComplexity.Simple,
                CardTemple.Nature,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                abilities,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// The other Tyrant card: stat values 2 and 8, the Nature temple, and the ability read from
        /// DraugrSummon.ability. Awake calls CreateDraugrSummon in its ability section, before this
        /// method.
        /// </summary>
        private void AddTyrantDraugr()
        {
            var meta = new List<CardMetaCategory>();

            var abilities = new List<Ability>();

            abilities.Add(DraugrSummon.ability);

            var filePath = System.IO.Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/BoneTyrantLeft.png");
            var newPortrait = File.ReadAllBytes(filePath);
            var portrait = new Texture2D(2, 2);
            ImageConversion.LoadImage(portrait, newPortrait);

            NewCard.Add("TyrantDraugr",
                "Tyrant",
                2,
                8,
                meta,
                CardComplexity.Simple,
                CardTemple.Nature,
                "thing.",
                false,
                0,
                0,
                0,
                null,
                SpecialStatIcon.None,
                null,
                null,
                null,
                abilities,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                false,
                null,
                null,
                null,
                null,
                portrait,
                null,
                null,
                null,
                null,
                null,
                null);
        }
    }
}
