/*
 * Registers the mod's custom sigils with the game through the API plugin's NewAbility type, from a
 * partial BepInEx plugin class. Every Create method runs the same pipeline. It reads a PNG from
 * the Artwork folder beside the plugin DLL, decodes it into a Texture2D and wraps that in a
 * centred sprite for the pixel icon. It then fills an AbilityInfo with power level 5, rulebook
 * text and the Part1Rulebook and Part1Modular categories, and builds a NewAbility pairing that
 * info with a nested handler type. Finally it copies the assigned Ability value into that
 * handler's static ability field and returns the NewAbility.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection.Emit;
using UnityEngine;
using DiskCardGame;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Logging;
using APIPlugin;
using Infiniscryption.Spells;
namespace Act2Expansion;



[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
[BepInDependency("cyantist.inscryption.api")]
[BepInDependency("zorro.inscryption.infiniscryption.spells")]
public partial class Plugin : BaseUnityPlugin
{
    /// <summary>
    /// BepInEx identifies this plugin by this GUID. The two BepInDependency attributes above name
    /// the API and spells plugins by their GUIDs. As hard dependencies, BepInEx loads them before
    /// this plugin and skips this plugin if either is absent.
    /// </summary>
    private const string PluginGuid = "lordarel.inscryption.act2expansion";
    /// <summary>
    /// PluginName is also the DLL file name every Create method expects. Each one strips
    /// "LorsaNix.dll" from the plugin location to reach the Artwork folder, so renaming the
    /// constant or the built DLL without the other leaves ".dll" inside every artwork path.
    /// </summary>
    private const string PluginName = "LorsaNix";
    private const string PluginVersion = "0.1.0";
    public static string Directory;
    internal static ManualLogSource Log;

    private static SpecialStatIcon specialStatIcon;
    public static Texture2D soaringTex;
    public static Sprite texSprite2;
    /// <summary>
    /// Builds the one sigil here that the player triggers: its description names a Bones price, and
    /// it is paired with the Givediespell handler.
    /// </summary>
    private NewAbility Createactivatedgivedeathspell()
        {
            // Replace removes the DLL file name and keeps the folder with its trailing separator,
            // and Path.Combine appends the relative path. For a DLL at
            // plugins/LorsaNix/LorsaNix.dll this reads plugins/LorsaNix/Artwork/bonesfordeath.png.
            // File.ReadAllBytes throws if that file is missing, so registration stops there.
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/bonesfordeath.png"));
            // The 2x2 size is only a starting value: LoadImage replaces the pixels and resizes the
            // texture to the PNG's own dimensions.
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            // The rect is built after LoadImage, so width and height are the PNG's. A 49x49 image
            // gives Rect(0, 0, 49, 49), pivoted at its centre and drawn at 100 pixels per world
            // unit, about 0.49 units wide.
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            // AbilityInfo is a ScriptableObject, so it must come from CreateInstance rather than a
            // constructor.
            AbilityInfo GiveDeathSpell = ScriptableObject.CreateInstance<AbilityInfo>();
            
            GiveDeathSpell.powerLevel = 5;
            GiveDeathSpell.rulebookName = "GiveDeathSpell";
            // The 3 Bones price exists only in this text; no cost field is set on the AbilityInfo
            // in this method.
            GiveDeathSpell.rulebookDescription = "Pay 3 Bones to gain 1 Colorbomb Spell in your Hand.";
            GiveDeathSpell.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            GiveDeathSpell.pixelIcon = icon;
            // Of the eighteen Create methods, only this one sets activated; the other seventeen
            // leave it at its default of false.
            GiveDeathSpell.activated = true;
                
            // The full texture goes to NewAbility, while the sprite cut from that same texture
            // sits in pixelIcon, so both point at one decoded image.
            NewAbility GiveDeathSpellnew = new NewAbility(GiveDeathSpell, typeof(Givediespell), tex, null);
            // The Ability value exists only once NewAbility has registered the info, so the
            // handler's static field can only be filled at this point and holds its default until
            // then.
            Plugin.Givediespell.ability = GiveDeathSpellnew.ability;
            return GiveDeathSpellnew;
        }
    /// <summary>
    /// Reads the same ambidextrous_ability.png as Createambidextrous but decodes it again. The two
    /// sigils look identical while owning separate Texture2D and Sprite objects.
    /// </summary>
    private NewAbility CreatAmbiBoon()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/ambidextrous_ability.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo boonDrawMore = ScriptableObject.CreateInstance<AbilityInfo>();
            
            boonDrawMore.powerLevel = 5;
            boonDrawMore.rulebookName = "Ambidextrouspell";
            // Nothing in this method implements the extra draw the text promises; the info only
            // carries the wording and icon.
            boonDrawMore.rulebookDescription = "Using [creature] on a Card, you will draw 1 more Card until that Card dies.";
            boonDrawMore.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            boonDrawMore.pixelIcon = icon;
            
            // activated stays false here, so unlike the death spell this one registers as a
            // passive sigil.
            NewAbility boonDrawMoreNew = new NewAbility(boonDrawMore, typeof(AmbidexBoon), tex, null);
            Plugin.AmbidexBoon.ability = boonDrawMoreNew.ability;
            return boonDrawMoreNew;

        }
    /// <summary>
    /// Builds the permanent draw sigil. Its rulebook name, Ambidextrous, differs from the boon's
    /// Ambidextrouspell only by the suffix, and both show the same icon.
    /// </summary>
    private NewAbility Createambidextrous()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/ambidextrous_ability.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo drawperma = ScriptableObject.CreateInstance<AbilityInfo>();
            
            drawperma.powerLevel = 5;
            drawperma.rulebookName = "Ambidextrous";
            drawperma.rulebookDescription = "As long as [creature] stays alive, you will draw 1 more Card each turn.";
            drawperma.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            drawperma.pixelIcon = icon;
            
            NewAbility drawpermanew = new NewAbility(drawperma, typeof(Ambidextrous), tex, null);
            // The id goes into Ambidextrous.ability, not AmbidexBoon.ability, so each of the two
            // look-alike sigils keeps its own value.
            Plugin.Ambidextrous.ability = drawpermanew.ability;
            return drawpermanew;
        }
    /// <summary>
    /// The local is named Bitflip while the rulebook name and handler type are both Byteflip; all
    /// three refer to one sigil.
    /// </summary>
    private NewAbility Createbyteflip()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/byteflipability.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo Bitflip = ScriptableObject.CreateInstance<AbilityInfo>();
            
            Bitflip.powerLevel = 5;
            Bitflip.rulebookName = "Byteflip";
            // The text describes the effect only; no byte offset or target is configured in this
            // method.
            Bitflip.rulebookDescription = "[creature] flips 1 Byte in the Cards code.";
            Bitflip.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            Bitflip.pixelIcon = icon;
            
            NewAbility Bitflipnew = new NewAbility(Bitflip, typeof(Byteflip), tex, null);
            Plugin.Byteflip.ability = Bitflipnew.ability;
            return Bitflipnew;
        }
    /// <summary>
    /// Registers the sigil whose text says the card holds no Bones. The rulebook spells it
    /// Cellular, while the method, local and handler spell it Celular.
    /// </summary>
    private NewAbility CreateCelularsigil()
    {
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/cellular.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo CelularSigil = ScriptableObject.CreateInstance<AbilityInfo>();
        
        CelularSigil.powerLevel = 5;
        CelularSigil.rulebookName = "Cellular";
        CelularSigil.rulebookDescription = "[creature] contains no Bones.";
        CelularSigil.metaCategories = new List<AbilityMetaCategory>{
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular 
        };
        CelularSigil.pixelIcon = icon;
        
        // The local AbilityInfo shares the name CelularSigil with the handler type. typeof and the
        // qualified Plugin.CelularSigil still resolve to the nested type, because type-name lookup
        // there does not see locals.
        NewAbility CelularSigilnew = new NewAbility(CelularSigil, typeof(CelularSigil), tex, null);
        Plugin.CelularSigil.ability = CelularSigilnew.ability;
        return CelularSigilnew;
    }
    /// <summary>
    /// The file name Crypt.png is capitalised. On a case-sensitive file system the Artwork file
    /// must match that casing exactly, or ReadAllBytes throws.
    /// </summary>
    private NewAbility CreateCryptSigil()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/Crypt.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo CryptSigil = ScriptableObject.CreateInstance<AbilityInfo>();
            
            CryptSigil.powerLevel = 5;
            CryptSigil.rulebookName = "Crypt";
            // The Zombie-or-Skeleton choice is stated only in text; no card pool or odds are set
            // in this method.
            CryptSigil.rulebookDescription = "At the start of your turn, you will draw either a Zombie or a Skeleton.";
            CryptSigil.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular 
            };
            CryptSigil.pixelIcon = icon;
            
            NewAbility CryptSigilnew = new NewAbility(CryptSigil, typeof(Crypt), tex, null);
            Plugin.Crypt.ability = CryptSigilnew.ability;
            return CryptSigilnew;
        }
    /// <summary>
    /// Registers the damage spell sigil. As with CelularSigil, the local AbilityInfo below shares
    /// its name with the Diespell handler type.
    /// </summary>
    private NewAbility CreateDiespell()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/diespell.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo Diespell = ScriptableObject.CreateInstance<AbilityInfo>();
            
            Diespell.powerLevel = 5;
            Diespell.rulebookName = "Diespell";
            // The 5 Damage figure lives only in this string; no damage value is stored on the
            // AbilityInfo.
            Diespell.rulebookDescription = "[creature] deals 5 Damage to the affected Card.";
            Diespell.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            Diespell.pixelIcon = icon;
            
            // typeof(Diespell) and Plugin.Diespell name the nested handler type, not the local of
            // the same name declared above.
            NewAbility Diespellnew = new NewAbility(Diespell, typeof(Diespell), tex, null);
            Plugin.Diespell.ability = Diespellnew.ability;
            return Diespellnew;
        }
    /// <summary>
    /// Pairs boomsigil.png with the DieThenExplode handler. The rulebook name runs together as
    /// Diethenexplode rather than matching the handler's casing.
    /// </summary>
    private NewAbility CreateDieThenExplode()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/boomsigil.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo DieExplode = ScriptableObject.CreateInstance<AbilityInfo>();
            
            DieExplode.powerLevel = 5;
            DieExplode.rulebookName = "Diethenexplode";
            // The 4 Damage and the opposing-card target are described here but not configured; the
            // info holds no numbers beyond powerLevel.
            DieExplode.rulebookDescription = "If [creature] dies by any means, it will deal 4 Damage to the opposing Card.";
            DieExplode.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            DieExplode.pixelIcon = icon;
            
            NewAbility DieExplodenew = new NewAbility(DieExplode, typeof(DieThenExplode), tex, null);
            Plugin.DieThenExplode.ability = DieExplodenew.ability;
            return DieExplodenew;
        }
    /// <summary>
    /// The local is spelled DraugerSummon while the handler is DraugrSummon. The rulebook name,
    /// Draugr Summon, is the only one here with a space.
    /// </summary>
    private NewAbility CreateDraugrSummon()
    {
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/draugrspawn.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo DraugerSummon = ScriptableObject.CreateInstance<AbilityInfo>();
        
        DraugerSummon.powerLevel = 5;
        DraugerSummon.rulebookName = "Draugr Summon";
        DraugerSummon.rulebookDescription = "[creature] will summon a Draugr beside itself every turn";
        DraugerSummon.metaCategories = new List<AbilityMetaCategory>{
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        DraugerSummon.pixelIcon = icon;
        
        // The handler type passed to NewAbility and the static field written next are both
        // DraugrSummon, so the spelling of the local has no effect on registration.
        NewAbility DraugrSummonnew = new NewAbility(DraugerSummon, typeof(DraugrSummon), tex, null);
        Plugin.DraugrSummon.ability = DraugrSummonnew.ability;
        return DraugrSummonnew;
    }
    /// <summary>
    /// One sigil under four names: the method CreateDropbombs, the local and rulebook name
    /// SoaringSkyesExplode, the handler DropBombs, and the art bombdropsigil.png.
    /// </summary>
    private NewAbility CreateDropbombs()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/bombdropsigil.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo SoaringSkyesExplode = ScriptableObject.CreateInstance<AbilityInfo>();
            
            SoaringSkyesExplode.powerLevel = 5;
            SoaringSkyesExplode.rulebookName = "SoaringSkyesExplode";
            // The move-then-bomb order appears only in this text; no movement direction or bomb
            // count is set on the info.
            SoaringSkyesExplode.rulebookDescription = "[creature] will move and then Drop Bombs on its previous Space.";
            SoaringSkyesExplode.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            SoaringSkyesExplode.pixelIcon = icon;
            
            NewAbility SoaringSkyesExplodenew = new NewAbility(SoaringSkyesExplode, typeof(DropBombs), tex, null);
            Plugin.DropBombs.ability = SoaringSkyesExplodenew.ability;
            return SoaringSkyesExplodenew;
        }
    /// <summary>
    /// Registers the sigil with the rulebook name EDAXIOOOOO against the EdaxioTorso handler.
    /// </summary>
    private NewAbility CreateEdaxioTorso()
    {
        // killcards.png is read here and again by CreateEdaxioEgg and CreateJǫrmungandrKillHand,
        // so three sigils share one icon through three separate decodes.
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/killcards.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo EdaxioTorso = ScriptableObject.CreateInstance<AbilityInfo>();
        
        EdaxioTorso.powerLevel = 5;
        EdaxioTorso.rulebookName = "EDAXIOOOOO";
        // The four parts in brackets and the end-of-turn timing are rulebook wording only; nothing
        // in this method checks them.
        EdaxioTorso.rulebookDescription = "When [creature] is united [Arms, Head, Torso, Legs], and the current turn ends the Tyrant shall be summoned.";
        EdaxioTorso.metaCategories = new List<AbilityMetaCategory>{
            AbilityMetaCategory.Part1Rulebook,
            AbilityMetaCategory.Part1Modular
        };
        EdaxioTorso.pixelIcon = icon;
        
        // typeof(EdaxioTorso) and Plugin.EdaxioTorso name the nested handler type, not the
        // same-named local declared above.
        NewAbility EdaxioTorsonew = new NewAbility(EdaxioTorso, typeof(EdaxioTorso), tex, null);
        Plugin.EdaxioTorso.ability = EdaxioTorsonew.ability;
        return EdaxioTorsonew;
    }
    /// <summary>
    /// Builds the second Tyrant-summoning sigil, with the same artwork and structure as
    /// CreateEdaxioTorso but a different handler type and ritual text.
    /// </summary>
    private NewAbility CreateEdaxioEgg()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/killcards.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo EdaxioEgg = ScriptableObject.CreateInstance<AbilityInfo>();
            
            EdaxioEgg.powerLevel = 5;
            // EDAXIOOOOO2 differs from the torso sigil's rulebook name only by the trailing 2.
            EdaxioEgg.rulebookName = "EDAXIOOOOO2";
            EdaxioEgg.rulebookDescription = "When the Ritual commences [Green, Orange, Egg, Blue], and the current turn ends the Tyrant shall be summoned.";
            EdaxioEgg.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            EdaxioEgg.pixelIcon = icon;
            
            // Here too the local EdaxioEgg shares its name with the handler type; typeof and the
            // Plugin-qualified access both resolve to the type.
            NewAbility EdaxioEggnew = new NewAbility(EdaxioEgg, typeof(EdaxioEgg), tex, null);
            Plugin.EdaxioEgg.ability = EdaxioEggnew.ability;
            return EdaxioEggnew;
        }
    /// <summary>
    /// The rulebook shows only Bait while the handler is ElkBaitSpell, and the art is bait.png.
    /// </summary>
    private NewAbility CreateElkBaitSpell()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/bait.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo Bait = ScriptableObject.CreateInstance<AbilityInfo>();
            
            Bait.powerLevel = 5;
            Bait.rulebookName = "Bait";
            // The description carries no game numbers, so no effect value is configured on this
            // info.
            Bait.rulebookDescription = "[creature] is good for catching fish.";
            Bait.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            Bait.pixelIcon = icon;
            
            NewAbility Baitnew = new NewAbility(Bait, typeof(ElkBaitSpell), tex, null);
            Plugin.ElkBaitSpell.ability = Baitnew.ability;
            return Baitnew;
        }
    /// <summary>
    /// The local is GravestoneSigil, the handler and rulebook name are Gravestone, and the art is
    /// disturbedsigil.png.
    /// </summary>
    private NewAbility CreateGraveSigil()
        {
            var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/disturbedsigil.png"));
            var tex = new Texture2D(2, 2);
            tex.LoadImage(pngbytes);
            var icon = Sprite.Create(tex,
                new Rect(0, 0, tex.width, tex.height),
                new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo GravestoneSigil = ScriptableObject.CreateInstance<AbilityInfo>();
            
            GravestoneSigil.powerLevel = 5;
            GravestoneSigil.rulebookName = "Gravestone";
            // Being struck is the trigger named in the text; the pool of bone cards to draw from
            // is not defined in this method.
            GravestoneSigil.rulebookDescription = "When [creature] is struck, draw a random bone Card.";
            GravestoneSigil.metaCategories = new List<AbilityMetaCategory>{
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            GravestoneSigil.pixelIcon = icon;
            
            NewAbility GravestoneNew = new NewAbility(GravestoneSigil, typeof(Gravestone), tex, null);
            Plugin.Gravestone.ability = GravestoneNew.ability;
            return GravestoneNew;
        }
    /// <summary>
    /// One sigil under several names: the method says ChaosSpell, the local OrbofChaos, the handler
    /// ChaosOrb, the rulebook Orbofchaos, and the art chaosorb_ability.png.
    /// </summary>
    private NewAbility CreateChaosSpell()
    {
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/chaosorb_ability.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo OrbofChaos = ScriptableObject.CreateInstance<AbilityInfo>();
        
        OrbofChaos.powerLevel = 5;
        OrbofChaos.rulebookName = "Orbofchaos";
        // Which spaces count as empty, and on which side of the board, is not set here; only the
        // text states it.
        OrbofChaos.rulebookDescription = "[creature] summons a Skeleton on every empty space.";
        OrbofChaos.metaCategories = new List<AbilityMetaCategory>{
                    AbilityMetaCategory.Part1Rulebook,
                    AbilityMetaCategory.Part1Modular
                };
        OrbofChaos.pixelIcon = icon;
                
        NewAbility OrbofChaosnew = new NewAbility(OrbofChaos, typeof(ChaosOrb), tex, null);
                
                // The deeper indentation of these last two lines does not change behaviour; they
                // still run after NewAbility returns, as in the other methods.
                Plugin.ChaosOrb.ability = OrbofChaosnew.ability;
                return OrbofChaosnew;
    }
    /// <summary>
    /// The method, rulebook name and handler contain the non-ASCII letter ǫ, which C# identifiers
    /// allow, while the local Jormugandr uses plain ASCII, so searching for one spelling misses the
    /// other.
    /// </summary>
    private NewAbility CreateJǫrmungandrKillHand()
    {
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/killcards.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo Jormugandr = ScriptableObject.CreateInstance<AbilityInfo>();
        
        Jormugandr.powerLevel = 5;
        Jormugandr.rulebookName = "JǫrmungandrKillHand";
        // The discard-on-draw rule is text only; no hand or draw setting is touched in this
        // method.
        Jormugandr.rulebookDescription = "While [creature] is on the Board, all Cards drawn will be discarded.";
        Jormugandr.metaCategories = new List<AbilityMetaCategory>{
                    AbilityMetaCategory.Part1Rulebook,
                    AbilityMetaCategory.Part1Modular
                };
        Jormugandr.pixelIcon = icon;
                
        NewAbility Jormugandrnew = new NewAbility(Jormugandr, typeof(JǫrmungandrKillHand), tex, null);
                
                Plugin.JǫrmungandrKillHand.ability = Jormugandrnew.ability;
                return Jormugandrnew;
    }
    /// <summary>
    /// Registers the sigil shown in the rulebook as From the Depths, the one rulebook name here
    /// unrelated to its handler, Jǫrmungandrmove, or its art, beneath.png.
    /// </summary>
    private NewAbility CreateJǫrmungandrmove()
    {
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/beneath.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo Jormugandrmove = ScriptableObject.CreateInstance<AbilityInfo>();
        
        Jormugandrmove.powerLevel = 5;
        Jormugandrmove.rulebookName = "From the Depths";
        Jormugandrmove.rulebookDescription = "[creature] will slowly submerge , revealing more of itself every turn.";
        Jormugandrmove.metaCategories = new List<AbilityMetaCategory>{
                    AbilityMetaCategory.Part1Rulebook,
                    AbilityMetaCategory.Part1Modular
                };
        Jormugandrmove.pixelIcon = icon;
                
        NewAbility Jormugandrmovenew = new NewAbility(Jormugandrmove, typeof(Jǫrmungandrmove), tex, null);
                
                // Writes the id to Jǫrmungandrmove.ability, which is distinct from
                // JǫrmungandrKillHand.ability, so the two Jǫrmungandr sigils keep separate values.
                Plugin.Jǫrmungandrmove.ability = Jormugandrmovenew.ability;
                return Jormugandrmovenew;
    }
    /// <summary>
    /// Pairs splitting_sigil.png with the Magetosis handler. The local AbilityInfo shares the name
    /// Magetosis, and typeof and Plugin.Magetosis still resolve to the type.
    /// </summary>
    private NewAbility CreateMagetosigil()
    {
        var pngbytes = File.ReadAllBytes(Path.Combine(base.Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/splitting_sigil.png"));
        var tex = new Texture2D(2, 2);
        tex.LoadImage(pngbytes);
        var icon = Sprite.Create(tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f), 100f);
        AbilityInfo Magetosis = ScriptableObject.CreateInstance<AbilityInfo>();
        
        Magetosis.powerLevel = 5;
        Magetosis.rulebookName = "Magetosis";
        // How the split copies are placed or counted is not set in this method; the info carries
        // only this wording.
        Magetosis.rulebookDescription = "[creature] splits into two versions of itself every turn.";
        Magetosis.metaCategories = new List<AbilityMetaCategory>{
                    AbilityMetaCategory.Part1Rulebook,
                    AbilityMetaCategory.Part1Modular
                };
        Magetosis.pixelIcon = icon;
                
        NewAbility Magetosnew = new NewAbility(Magetosis, typeof(Magetosis), tex, null);
                
                Plugin.Magetosis.ability = Magetosnew.ability;
                return Magetosnew;
    }
}
