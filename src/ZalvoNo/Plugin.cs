/*
 * Registers custom abilities and cards with the Inscryption API when BepInEx loads the plugin.
 * Awake runs everything once, in a fixed order. Each Create method loads an icon PNG from the
 * Artwork folder next to the plugin dll, builds an AbilityInfo and registers it through
 * NewAbility. It then stores the resulting id in a static ability field of a behaviour class. The
 * Add methods read those static fields while building their ability lists, then pass art, costs,
 * stats and categories to NewCard.Add, so every Create method must run before any Add method that
 * lists its ability.
 */
using BepInEx;
using System.Collections.Generic;
using DiskCardGame;
using APIPlugin;
using System.IO;
using UnityEngine;
using System;
using static Act2Expansion.Plugin;

namespace ZalvoNo
{
    /// <summary>
    /// BepInEx loads this class as a plugin under the GUID, name and version below. The hard
    /// dependency makes BepInEx skip the plugin when the API plugin is missing, and loads the API
    /// first, so NewCard and NewAbility are usable by the time Awake runs.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// BepInEx identifies the plugin by this value, so it has to stay unique among installed
        /// plugins; other mods name it in their own BepInDependency attributes.
        /// </summary>
        private const string PluginGuid = "lordarel.inscryption.act2expansion";
        /// <summary>
        /// PluginName is also used to find the mod folder: every art path strips "LorsaNix.dll"
        /// from the plugin's location. If the built dll has another file name, the Replace matches
        /// nothing, the path points inside the dll path, and ReadAllBytes throws. That stops Awake,
        /// so no later card or ability is registered.
        /// </summary>
        private const string PluginName = "LorsaNix";
        /// <summary>
        /// Version string handed to BepInEx through the attribute on the class.
        /// </summary>
        private const string PluginVersion = "0.1.0";

        // Awake is run when the mod is initialized
        private void Awake()
        {
            // Logs to the console that your mod has been initialized. You can comment this out if you want.
            Logger.LogInfo($"Loaded {PluginName}!");
            // The order pairs each Create call with a later Add call: EnergyforAnt before
            // AddToastqueen, Wallbuilder before AddWalldroid, Bombthrower before AddMrBomb,
            // Payenergytomove before AddSnail, PayBloodforBuff before AddBloodcultist and
            // PayBonesforHeal before AddHyena. Moving an Add call above its Create call puts the
            // static field's default value into that card instead of the registered id. Any
            // exception, such as a missing PNG making ReadAllBytes throw, ends Awake and skips
            // every call after it.
            CreateEnergyforAnt();
            AddMoxfox();
            Addallmoxmage();
            AddGhostViking();
            AddSubmarine();
            AddSnipemage();
            AddWall();
            CreateWallbuilder();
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
        }

        /// <summary>
        /// Mox Fox has 1 attack, 1 health and a cost of one blood, with the built-in Tutor ability.
        /// NewCard.Add takes the internal name first, the displayed name second, then attack and
        /// health.
        /// </summary>
        private void AddMoxfox()
        {
            List <CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new List<Ability>();
            abilities.Add(Ability.Tutor);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/moxfox.png"));
            // LoadImage resizes the texture to the decoded PNG's own width and height, so the 2x2
            // given here does not limit the art size.
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("MoxFox", "Mox Fox", 1, 1, metacategories, CardComplexity.Simple, CardTemple.Nature, "A sly fox.", bloodCost: 1, pixelTex: LeshyArt, abilities: abilities);
        }

        /// <summary>
        /// Snail has 1 attack, 5 health and a cost of two blood. Its only ability is the id
        /// CreatePayenergytomove stored in ActivatedMove.ability, the call Awake makes just before
        /// this one.
        /// </summary>
        private void AddSnail()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            // The field's value is copied into the list now; a later change to
            // ActivatedMove.ability would not reach this card.
            abilities.Add(ActivatedMove.ability);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/snail.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("Snail", "Snail", 1, 5, metacategories, CardComplexity.Simple, CardTemple.Nature, "snail :).", bloodCost: 2, pixelTex: LeshyArt, abilities: abilities);
        }

        /// <summary>
        /// Colormagus has 6 attack and 4 health, with no blood or bone cost but a gem cost. It also
        /// takes Part3Random, as Addcryptskeleton and AddToastqueen do.
        /// </summary>
        private void Addallmoxmage()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            metacategories.Add(CardMetaCategory.Part3Random);
            List<Ability> abilities = new List<Ability>();
            abilities.Add(Ability.GainGemBlue);
            // gemsCost receives the list as given; all three colours are listed here, so the
            // card's gem cost names each of them.
            List<GemType> gems = new List<GemType>();
            gems.Add(GemType.Green);
            gems.Add(GemType.Orange);
            gems.Add(GemType.Blue);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/allmoxmage.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("Colormagus", "Colormagus", 6, 4, metacategories, CardComplexity.Simple, CardTemple.Wizard, "The all Powerful Colormagus.", gemsCost: gems, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Hyena has 2 attack and 3 health and is paid with 7 bones and no blood. Its ability id
        /// comes from ActivatedBones.ability, which CreatePayBonesforHeal fills one call earlier in
        /// Awake.
        /// </summary>
        private void AddHyena()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            abilities.Add(ActivatedBones.ability);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/hyena.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("Hyena", "Hyena", 2, 3, metacategories, CardComplexity.Simple, CardTemple.Undead, "E", bloodCost: 0, bonesCost: 7, pixelTex: LeshyArt, abilities: abilities);
        }

        /// <summary>
        /// Ghost Viking has 3 attack and 1 health and costs 7 bones. Its ability is given by a raw
        /// enum number instead of a named member, so it follows the game's Ability numbering and
        /// does not depend on any ability registered in this class.
        /// </summary>
        private void AddGhostViking()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            abilities.Add((Ability)54);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/ghost_viking.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("Ghostviking", "Ghost Viking", 3, 1, metacategories, CardComplexity.Simple, CardTemple.Undead, "E", bloodCost: 0, bonesCost: 7, pixelTex: LeshyArt, abilities: abilities);
        }

        /// <summary>
        /// Crypt Skeleton has 1 attack and 2 health and costs 4 bones. Both of its abilities are
        /// raw enum numbers and are kept in the order added.
        /// </summary>
        private void Addcryptskeleton()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            metacategories.Add(CardMetaCategory.Part3Random);
            List<Ability> abilities = new List<Ability>();
            abilities.Add((Ability)9);
            abilities.Add((Ability)28);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/cryptskeleton.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("cryptskeleton", "Crypt Skeleton", 1, 2, metacategories, CardComplexity.Simple, CardTemple.Undead, "E", bloodCost: 0, bonesCost: 4, pixelTex: LeshyArt, abilities: abilities);
        }

        /// <summary>
        /// This card has 2 attack and 1 health, costs five energy and carries the built-in
        /// Submerge. Its internal name "submarine" differs from the displayed "5ubmar1n3".
        /// </summary>
        private void AddSubmarine()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            abilities.Add(Ability.Submerge);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/submergebot.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("submarine", "5ubmar1n3", 2, 1, metacategories, CardComplexity.Simple, CardTemple.Tech, "E", bloodCost: 0, energyCost: 5, pixelTex: LeshyArt, abilities: abilities);
        }

        /// <summary>
        /// Ant-dr01d-Qu33n has 0 base attack and 2 health and costs four energy. Trait.Ant, the Ant
        /// special triggered ability and the Ants stat icon are set together, the same three as in
        /// AddAntbot. Its ability id comes from ActivatedAnt.ability, which the first call in Awake
        /// sets long before this last one.
        /// </summary>
        private void AddToastqueen()
        {
            List<CardMetaCategory> metacategories = new();
            metacategories.Add(CardMetaCategory.GBCPlayable);
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.Part3Random);
            List<Ability> abilities = new();
            abilities.Add(ActivatedAnt.ability);
            List<Trait> traits = new();
            traits.Add(Trait.Ant);
            List<SpecialTriggeredAbility> specialAbilities = new();
            specialAbilities.Add(SpecialTriggeredAbility.Ant);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/toasterqueen.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("antbotqueen", "Ant-dr01d-Qu33n", 0, 2, metacategories, CardComplexity.Simple, CardTemple.Tech, "E", bloodCost: 0, bonesCost: 0, energyCost: 4, specialStatIcon: SpecialStatIcon.Ants, traits: traits, specialAbilities: specialAbilities, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Ant-dr01d has 0 base attack and 1 health and costs two energy, with the queen's ant
        /// trait, special ability and stat icon. Its abilities list stays empty. Only GBCPlayable
        /// is set, not GBCPack; AddWall does the same.
        /// </summary>
        private void AddAntbot()
        {
            List<CardMetaCategory> metacategories = new();
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            List<Trait> traits = new();
            traits.Add(Trait.Ant);
            List<SpecialTriggeredAbility> specialAbilities = new();
            specialAbilities.Add(SpecialTriggeredAbility.Ant);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/antbot.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("antbot", "Ant-dr01d", 0, 1, metacategories, CardComplexity.Simple, CardTemple.Tech, "E", bloodCost: 0, bonesCost: 0, energyCost: 2, specialStatIcon: SpecialStatIcon.Ants, traits: traits, specialAbilities: specialAbilities, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Homing Mage has 1 attack and 1 health and costs one blue gem, with the built-in Sniper.
        /// The internal name "sniper mage" contains a space and differs from the displayed name.
        /// </summary>
        private void AddSnipemage()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new List<Ability>();
            abilities.Add(Ability.Sniper);
            List<GemType> gems = new List<GemType>();
            gems.Add(GemType.Blue);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/snipermage.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("sniper mage", "Homing Mage", 1, 1, metacategories, CardComplexity.Simple, CardTemple.Wizard, "E.", gemsCost: gems, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Blood Cultist has 1 attack and 2 health and costs one orange gem. Its ability id is read
        /// from ActivatedBlood.ability, which CreatePayBloodforBuff sets one call earlier in Awake.
        /// </summary>
        private void AddBloodcultist()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new List<Ability>();
            abilities.Add(ActivatedBlood.ability);
            List<GemType> gems = new List<GemType>();
            gems.Add(GemType.Orange);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/bloodcultist.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("Bloodcultist", "Blood Cultist", 1, 2, metacategories, CardComplexity.Simple, CardTemple.Wizard, "E.", gemsCost: gems, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Wall has 0 attack and 2 health, costs one energy and has no abilities. Alongside
        /// Trait.Terrain it gets a second trait by raw enum number. The TerrainBackground
        /// appearance goes in through appearanceBehaviour.
        /// </summary>
        private void AddWall()
        {
            List<CardMetaCategory> metacategories = new();
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            List<Trait> traits = new();
            traits.Add(Trait.Terrain);
            traits.Add((Trait)12);
            List<CardAppearanceBehaviour.Appearance> behaviours = new();
            behaviours.Add(CardAppearanceBehaviour.Appearance.TerrainBackground);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/wall.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("wall", "Wall", 0, 2, metacategories, CardComplexity.Simple, CardTemple.Tech, "E", bloodCost: 0, bonesCost: 0, energyCost: 1, traits: traits, abilities: abilities, appearanceBehaviour: behaviours, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Wall-droid has 1 attack and 2 health and costs four energy. It lists
        /// WallBuilder.ability, which CreateWallbuilder sets one call earlier, with AddWall running
        /// in between.
        /// </summary>
        private void AddWalldroid()
        {
            List<CardMetaCategory> metacategories = new();
            metacategories.Add(CardMetaCategory.GBCPlayable);
            metacategories.Add(CardMetaCategory.GBCPack);
            List<Ability> abilities = new();
            abilities.Add(WallBuilder.ability);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/walldroid.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("waldroid", "Wall-droid", 1, 2, metacategories, CardComplexity.Simple, CardTemple.Tech, "E", bloodCost: 0, bonesCost: 0, energyCost: 4, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Mr Bomb has 1 attack and 1 health and costs three energy. It lists Bombthrower.ability,
        /// set by CreateBombthrower two calls earlier, with Addcryptskeleton in between.
        /// </summary>
        private void AddMrBomb()
        {
            List<CardMetaCategory> metacategories = new List<CardMetaCategory>();
            metacategories.Add(CardMetaCategory.GBCPack);
            metacategories.Add(CardMetaCategory.GBCPlayable);
            List<Ability> abilities = new();
            abilities.Add(Bombthrower.ability);
            // Artworks
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/mrbomb.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            // Creating the new Card
            NewCard.Add("MrBomb", "Mr Bomb", 1, 1, metacategories, CardComplexity.Simple, CardTemple.Tech, "E", bloodCost: 0, bonesCost: 0, energyCost: 3, abilities: abilities, pixelTex: LeshyArt);
        }

        /// <summary>
        /// Builds and registers the Wall Builder ability and returns its NewAbility. The icon PNG
        /// becomes both the pixel icon sprite and the texture handed to NewAbility. NewAbility ties
        /// the AbilityInfo to the WallBuilder behaviour type, and the id it yields is copied into
        /// WallBuilder.ability so AddWalldroid can list it. Unlike the four Create methods further
        /// down, it leaves activated unset.
        /// </summary>
        private NewAbility CreateWallbuilder()
        {
            // ability icon
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/wallbuilder.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            List<Texture> AbilityTexs = new List<Texture>
            {
            LeshyArt
            };
            // The Rect spans the whole loaded texture, read after LoadImage, so the sprite uses
            // the PNG's full size, not 2x2. The pivot (0.5, 0.5) centres it, and 100 is pixels per
            // unit.
            Sprite LeshyPixelIconStandard = Sprite.Create(LeshyArt, new Rect(0.0f, 0.0f, LeshyArt.width, LeshyArt.height), new Vector2(0.5f, 0.5f), 100f);
            // AbilityInfo is a ScriptableObject, so it is made with CreateInstance rather than a
            // constructor.
            AbilityInfo ability1 = ScriptableObject.CreateInstance<AbilityInfo>();
            // powerLevel is 5 in all six Create methods.
            ability1.powerLevel = 5;
            ability1.rulebookName = "Wall Builder";
            ability1.rulebookDescription = "Creates 2 Walls on either Side of itself.";
            ability1.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            ability1.pixelIcon = LeshyPixelIconStandard;
            NewAbility ability2 = new NewAbility(ability1, typeof(WallBuilder), LeshyArt);
            // This id comes from the API at registration time, not from a constant. It has to be
            // in place before AddWalldroid reads WallBuilder.ability.
            WallBuilder.ability = ability2.ability;
            return ability2;
        }

        /// <summary>
        /// Runs the same steps as CreateWallbuilder with the bombthrower icon and the Bombthrower
        /// behaviour. The resulting id goes to Bombthrower.ability for AddMrBomb.
        /// </summary>
        private NewAbility CreateBombthrower()
        {
            // ability icon
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/bombthrower.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            List<Texture> AbilityTexs = new List<Texture>
            {
            LeshyArt
            };
            Sprite LeshyPixelIconStandard = Sprite.Create(LeshyArt, new Rect(0.0f, 0.0f, LeshyArt.width, LeshyArt.height), new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo ability1 = ScriptableObject.CreateInstance<AbilityInfo>();
            ability1.powerLevel = 5;
            ability1.rulebookName = "Bomb Thrower";
            ability1.rulebookDescription = "Throws a Bomb in front of itself.";
            ability1.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            ability1.pixelIcon = LeshyPixelIconStandard;
            NewAbility ability2 = new NewAbility(ability1, typeof(Bombthrower), LeshyArt);
            Bombthrower.ability = ability2.ability;
            return ability2;
        }

        /// <summary>
        /// Runs the same registration steps, but sets activated to true, marking an ability the
        /// player triggers. The two-energy price appears only in the rulebook text, not in any
        /// value this method sets. ActivatedMove.ability receives the id AddSnail lists.
        /// </summary>
        private NewAbility CreatePayenergytomove()
        {
            // ability icon
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/activestrafe.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            List<Texture> AbilityTexs = new List<Texture>
            {
            LeshyArt
            };
            Sprite LeshyPixelIconStandard = Sprite.Create(LeshyArt, new Rect(0.0f, 0.0f, LeshyArt.width, LeshyArt.height), new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo ability1 = ScriptableObject.CreateInstance<AbilityInfo>();
            // WallBuilder and Bombthrower leave this flag at its default, and the four ability
            // methods from here down set it.
            ability1.activated = true;
            ability1.powerLevel = 5;
            ability1.rulebookName = "Activate to move";
            ability1.rulebookDescription = "Pay 2 Energy for this Card to move 1 Space.";
            ability1.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            ability1.pixelIcon = LeshyPixelIconStandard;
            NewAbility ability2 = new NewAbility(ability1, typeof(ActivatedMove), LeshyArt);
            ActivatedMove.ability = ability2.ability;
            return ability2;
        }

        /// <summary>
        /// Registers the activated ability tied to ActivatedBlood. AddBloodcultist reads the id
        /// from ActivatedBlood.ability. The blood price and attack gain are stated only in the
        /// rulebook text.
        /// </summary>
        private NewAbility CreatePayBloodforBuff()
        {
            // ability icon
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/activeblood.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            List<Texture> AbilityTexs = new List<Texture>
            {
            LeshyArt
            };
            Sprite LeshyPixelIconStandard = Sprite.Create(LeshyArt, new Rect(0.0f, 0.0f, LeshyArt.width, LeshyArt.height), new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo ability1 = ScriptableObject.CreateInstance<AbilityInfo>();
            ability1.activated = true;
            ability1.powerLevel = 5;
            ability1.rulebookName = "Activate to Attak";
            ability1.rulebookDescription = "Pay 1 Blood for this Card to gain 1 Attack.";
            ability1.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            ability1.pixelIcon = LeshyPixelIconStandard;
            NewAbility ability2 = new NewAbility(ability1, typeof(ActivatedBlood), LeshyArt);
            ActivatedBlood.ability = ability2.ability;
            return ability2;
        }

        /// <summary>
        /// Registers the activated ability tied to ActivatedBones. The id it stores in
        /// ActivatedBones.ability is the one AddHyena lists. The bone price is stated only in the
        /// rulebook text.
        /// </summary>
        private NewAbility CreatePayBonesforHeal()
        {
            // ability icon
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/activatedbone.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            List<Texture> AbilityTexs = new List<Texture>
            {
            LeshyArt
            };
            Sprite LeshyPixelIconStandard = Sprite.Create(LeshyArt, new Rect(0.0f, 0.0f, LeshyArt.width, LeshyArt.height), new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo ability1 = ScriptableObject.CreateInstance<AbilityInfo>();
            ability1.activated = true;
            ability1.powerLevel = 5;
            ability1.rulebookName = "Activate to Heal";
            ability1.rulebookDescription = "Pay 2 Bones for this Card to Heal.";
            ability1.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            ability1.pixelIcon = LeshyPixelIconStandard;
            NewAbility ability2 = new NewAbility(ability1, typeof(ActivatedBones), LeshyArt);
            ActivatedBones.ability = ability2.ability;
            return ability2;
        }

        /// <summary>
        /// Registers the activated ability tied to ActivatedAnt and stores its id in
        /// ActivatedAnt.ability for AddToastqueen. Awake calls this before everything else, so the
        /// id is set well before it is read.
        /// </summary>
        private NewAbility CreateEnergyforAnt()
        {
            // ability icon
            byte[] fileData = File.ReadAllBytes(Path.Combine(Info.Location.Replace($"{PluginName}.dll", ""), "Artwork/activatedant.png"));
            Texture2D LeshyArt = new Texture2D(2, 2);
            LeshyArt.LoadImage(fileData);
            List<Texture> AbilityTexs = new List<Texture>
            {
            LeshyArt
            };
            Sprite LeshyPixelIconStandard = Sprite.Create(LeshyArt, new Rect(0.0f, 0.0f, LeshyArt.width, LeshyArt.height), new Vector2(0.5f, 0.5f), 100f);
            AbilityInfo ability1 = ScriptableObject.CreateInstance<AbilityInfo>();
            ability1.activated = true;
            ability1.powerLevel = 5;
            ability1.rulebookName = "Antactivate";
            // This text is the rulebook entry; the four-energy figure is not set as a value
            // anywhere in this method.
            ability1.rulebookDescription = "Pay 4 Energy for thing.";
            ability1.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            ability1.pixelIcon = LeshyPixelIconStandard;
            NewAbility ability2 = new NewAbility(ability1, typeof(ActivatedAnt), LeshyArt);
            // AddToastqueen is the only method here that reads this field. AddAntbot shares the
            // ant setup but lists no ability.
            ActivatedAnt.ability = ability2.ability;
            return ability2;
        }
    }
}
