// Stand-in for the content API plugin (APIPlugin), not the plugin itself: gives new sigils, special abilities and
// stat icons ids that no game one uses, and adds new cards to the game's cards.
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using DiskCardGame;
using UnityEngine;

namespace APIPlugin
{
    [BepInPlugin("cyantist.inscryption.api", "API", "1.0.0")]
    public class ContentApiPlugin : BaseUnityPlugin
    {
        // The API starts with nothing added.
        private void Awake()
        {
            NewAbility.abilities.Clear();
            NewSpecialAbility.specialAbilities.Clear();
            NewCard.cards.Clear();
            NewCard.evolveIds.Clear();
            NewCard.iceCubeIds.Clear();
        }
    }

    public class NewAbility
    {
        public static readonly List<NewAbility> abilities = new List<NewAbility>();

        public Ability ability;
        public AbilityInfo info;
        public Type abilityBehaviour;
        public Texture tex;

        /// <summary>Registers the sigil with the game under a new id, run by that behaviour on every card carrying it.</summary>
        public NewAbility(AbilityInfo info, Type abilityBehaviour, Texture tex, object id = null)
        {
            ability = (Ability)((int)Enum.GetValues<Ability>().Max() + 1 + abilities.Count);
            info.ability = ability;
            this.info = info;
            this.abilityBehaviour = abilityBehaviour;
            this.tex = tex;
            abilities.Add(this);
        }
    }

    public class SpecialAbilityIdentifier
    {
        public SpecialAbilityIdentifier(string guid, string name)
        {
            this.guid = guid;
            this.name = name;
        }

        public readonly string guid;
        public readonly string name;
    }

    public class NewSpecialAbility
    {
        public static readonly List<NewSpecialAbility> specialAbilities = new List<NewSpecialAbility>();

        public SpecialTriggeredAbility specialTriggerBehaviour;
        public Type abilityBehaviour;
        public SpecialAbilityIdentifier id;
        public StatIconInfo statIconInfo;

        /// <summary>Registers the behaviour under a new special ability id and, with a stat icon, that icon under a new one.</summary>
        public NewSpecialAbility(Type abilityBehaviour, SpecialAbilityIdentifier id, StatIconInfo statIconInfo = null)
        {
            specialTriggerBehaviour = (SpecialTriggeredAbility)((int)Enum.GetValues<SpecialTriggeredAbility>().Max() + 1 + specialAbilities.Count);
            if (statIconInfo != null)
                statIconInfo.iconType = (SpecialStatIcon)((int)Enum.GetValues<SpecialStatIcon>().Max() + 1 + specialAbilities.Count(added => added.statIconInfo != null));
            this.abilityBehaviour = abilityBehaviour;
            this.id = id;
            this.statIconInfo = statIconInfo;
            specialAbilities.Add(this);
        }
    }

    public class EvolveIdentifier
    {
        public EvolveIdentifier(string name, int turnsToEvolve)
        {
            this.name = name;
            this.turnsToEvolve = turnsToEvolve;
        }

        public readonly string name;
        public readonly int turnsToEvolve;
    }

    public class IceCubeIdentifier
    {
        public IceCubeIdentifier(string name) => this.name = name;

        public readonly string name;
    }

    public static class NewCard
    {
        public static readonly List<CardInfo> cards = new List<CardInfo>();
        internal static readonly Dictionary<CardInfo, EvolveIdentifier> evolveIds = new Dictionary<CardInfo, EvolveIdentifier>();
        internal static readonly Dictionary<CardInfo, IceCubeIdentifier> iceCubeIds = new Dictionary<CardInfo, IceCubeIdentifier>();

        /// <summary>
        /// Builds a card and adds it to the game's cards. The parameters named p15 and so on are the positions that
        /// every caller leaves empty.
        /// </summary>
        public static void Add(string name, string displayedName, int baseAttack, int baseHealth, List<CardMetaCategory> metaCategories,
            CardComplexity cardComplexity, CardTemple temple, string description = null, bool hideAttackAndHealth = false,
            int bloodCost = 0, int bonesCost = 0, int energyCost = 0, List<GemType> gemsCost = null,
            SpecialStatIcon specialStatIcon = SpecialStatIcon.None, object p15 = null, List<Trait> traits = null,
            List<SpecialTriggeredAbility> specialAbilities = null, List<Ability> abilities = null, object p19 = null,
            List<SpecialAbilityIdentifier> specialAbilitiesIdsParam = null, object p21 = null, object p22 = null, object p23 = null,
            object p24 = null, bool p25 = false, bool p26 = false, List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = null,
            object p28 = null, object p29 = null, object p30 = null, Texture2D pixelTex = null, object p32 = null, object p33 = null,
            object p34 = null, EvolveIdentifier evolveId = null, IceCubeIdentifier iceCubeId = null, object p37 = null)
        {
            var info = ScriptableObject.CreateInstance<CardInfo>();
            info.name = name;
            info.displayedName = displayedName;
            info.baseAttack = baseAttack;
            info.baseHealth = baseHealth;
            info.metaCategories = metaCategories;
            info.cardComplexity = cardComplexity;
            info.temple = temple;
            info.description = description;
            info.hideAttackAndHealth = hideAttackAndHealth;
            info.bloodCost = bloodCost;
            info.bonesCost = bonesCost;
            info.energyCost = energyCost;
            info.gemsCost = gemsCost ?? new List<GemType>();
            info.specialStatIcon = specialStatIcon;
            info.traits = traits ?? new List<Trait>();
            info.specialAbilities = (specialAbilities ?? new List<SpecialTriggeredAbility>())
                .Concat((specialAbilitiesIdsParam ?? new List<SpecialAbilityIdentifier>())
                    .Select(id => NewSpecialAbility.specialAbilities.First(added => added.id == id).specialTriggerBehaviour)).ToList();
            info.abilities = abilities ?? new List<Ability>();
            info.appearanceBehaviour = appearanceBehaviour ?? new List<CardAppearanceBehaviour.Appearance>();
            if (pixelTex != null)
                info.pixelPortrait = Sprite.Create(pixelTex, new Rect(0f, 0f, pixelTex.width, pixelTex.height), new Vector2(0.5f, 0.5f), 100f);
            if (evolveId != null)
                evolveIds[info] = evolveId;
            if (iceCubeId != null)
                iceCubeIds[info] = iceCubeId;
            cards.Add(info);
        }

        /// <summary>Points each added card's evolution and ice cube at the cards they name, as the game reads its cards.</summary>
        internal static void ResolveIdentifiers(List<CardInfo> allCards)
        {
            foreach (KeyValuePair<CardInfo, EvolveIdentifier> pair in evolveIds)
            {
                pair.Key.evolution = allCards.Find(card => card.name == pair.Value.name);
                pair.Key.turnsToEvolve = pair.Value.turnsToEvolve;
            }
            foreach (KeyValuePair<CardInfo, IceCubeIdentifier> pair in iceCubeIds)
                pair.Key.iceCube = allCards.Find(card => card.name == pair.Value.name);
        }
    }
}
