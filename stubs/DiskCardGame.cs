// Stand-in for the card game (DiskCardGame), not the game itself: the enums and data that the mod names, a few of
// the game's own cards (plain stats), and a plain board of 4 slots a side that callers drive turn by turn:
// playing a card from the hand, upkeep, turn end, combat, draws and activated sigils, each firing the sigils that
// the game fires at that point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using APIPlugin;
using Infiniscryption.Spells.Sigils;
using UnityEngine;

namespace DiskCardGame
{
    public enum Ability
    {
        None,
        Flying,
        Submerge,
        SubmergeSquid,
        Tail,
        DebuffEnemy,
        DrawCopy,
        DrawCopyOnDeath,
        // The numbers that the older plugin gives by value.
        DrawRabbits = 9,
        IceCube,
        DoubleStrike,
        Tutor,
        GainGemBlue,
        Sniper,
        Communion,
        QuadrupleBones,
        ExplodeOnDeath = 28,
        GuardDog = 54
    }

    public enum Trait
    {
        None,
        Ant,
        Terrain,
        EatsWarrens,
        Giant,
        DrawnTarotCard = 12
    }

    public enum GemType { Green, Orange, Blue }

    public enum CardMetaCategory { GBCPack, GBCPlayable, Part3Random, AscensionUnlock, Part1Rulebook }

    public enum CardComplexity { Simple, Advanced }

    public enum CardTemple { Nature, Undead, Tech, Wizard }

    public enum AbilityMetaCategory { Part1Rulebook, Part1Modular }

    public enum SpecialStatIcon { None, Ants }

    public enum SpecialTriggeredAbility { None, Ant }

    public enum View { Default, Board }

    public enum CursorType { Sacrifice, Target }

    public class CardAppearanceBehaviour
    {
        public enum Appearance { TerrainBackground, TerrainLayout }
    }

    public class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public int powerLevel;
        public string rulebookName;
        public string rulebookDescription;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public Sprite pixelIcon;
        public bool activated;
    }

    public class StatIconInfo : ScriptableObject
    {
        public SpecialStatIcon iconType;
        public string rulebookName;
        public string rulebookDescription;
        public bool appliesToAttack;
    }

    public class CardInfo : ScriptableObject
    {
        public string displayedName;
        public int baseAttack;
        public int baseHealth;
        public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
        public CardComplexity cardComplexity;
        public CardTemple temple;
        public string description;
        public bool hideAttackAndHealth;
        public int bloodCost;
        public int bonesCost;
        public int energyCost;
        public List<GemType> gemsCost = new List<GemType>();
        public SpecialStatIcon specialStatIcon;
        public List<Trait> traits = new List<Trait>();
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public List<Ability> abilities = new List<Ability>();
        public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
        public Sprite pixelPortrait;
        /// <summary>The card it grows into after <see cref="turnsToEvolve"/> turns, if any.</summary>
        public CardInfo evolution;
        public int turnsToEvolve;
        /// <summary>The card that comes out of it when it dies, if any.</summary>
        public CardInfo iceCube;

        public CardInfo Clone() => (CardInfo)MemberwiseClone();
    }

    public class CardModificationInfo
    {
        public CardModificationInfo()
        {
        }

        public CardModificationInfo(Ability ability) => abilities.Add(ability);

        public CardModificationInfo(int attackAdjustment, int healthAdjustment)
        {
            this.attackAdjustment = attackAdjustment;
            this.healthAdjustment = healthAdjustment;
        }

        public int attackAdjustment;
        public int healthAdjustment;
        public List<Ability> abilities = new List<Ability>();
        public List<Ability> negateAbilities = new List<Ability>();
    }

    public static class CardLoader
    {
        private static readonly string[] GameCards =
            { "Skeleton", "Zombie", "Draugr", "Revenant", "Urayuli", "Stoat", "FrankNStein", "Family", "DrownedSoul", "Banshee", "Necromancer" };

        /// <summary>
        /// The game's own cards and every card the content API added; reading them resolves the API's ice cube
        /// and evolution names to the cards they name.
        /// </summary>
        public static List<CardInfo> AllData
        {
            get
            {
                List<CardInfo> all = GameCards.Select(name => new CardInfo { name = name, displayedName = name, baseAttack = 1, baseHealth = 1 })
                    .Concat(NewCard.cards).ToList();
                NewCard.ResolveIdentifiers(all);
                return all;
            }
        }

        /// <summary>A fresh copy of the card of that name.</summary>
        public static CardInfo GetCardByName(string name) =>
            (AllData.Find(card => card.name == name) ?? throw new ArgumentException($"No card is named {name}")).Clone();
    }

    /// <summary>The game's managers live for one battle: each is made on first use after <see cref="Singleton.NewBattle"/>.</summary>
    public class Singleton<T> where T : new()
    {
        public static T Instance => (T)(Singleton.managers.TryGetValue(typeof(T), out object manager) ? manager : Singleton.managers[typeof(T)] = new T());
    }

    public static class Singleton
    {
        internal static readonly Dictionary<Type, object> managers = new Dictionary<Type, object>();

        /// <summary>Starts a new battle: an empty board, hand and deck, no resources.</summary>
        public static void NewBattle() => managers.Clear();
    }

    public class CustomCoroutine : MonoBehaviour
    {
        public static CustomCoroutine Instance { get; } = new GameObject("CustomCoroutine").AddComponent<CustomCoroutine>();
    }

    public class CardSlot
    {
        public PlayableCard Card { get; internal set; }
        public bool IsPlayerSlot { get; internal set; }
        public int Index { get; internal set; }
        public CardSlot opposingSlot { get; internal set; }
    }

    public class BoardManager
    {
        private readonly List<CardSlot> playerSlots, opponentSlots;

        public BoardManager()
        {
            playerSlots = Enumerable.Range(0, 4).Select(i => new CardSlot { IsPlayerSlot = true, Index = i }).ToList();
            opponentSlots = Enumerable.Range(0, 4).Select(i => new CardSlot { Index = i, opposingSlot = playerSlots[i] }).ToList();
            playerSlots.ForEach(slot => slot.opposingSlot = opponentSlots[slot.Index]);
        }

        public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(playerSlots);
        public List<CardSlot> OpponentSlotsCopy => new List<CardSlot>(opponentSlots);
        public List<CardSlot> AllSlots => playerSlots.Concat(opponentSlots).ToList();

        /// <summary>The player's answers to <see cref="ChooseTarget"/>, in turn.</summary>
        public Queue<CardSlot> PlayerChoices { get; } = new Queue<CardSlot>();

        /// <summary>The slot beside it on the same side; null at the edge.</summary>
        public CardSlot GetAdjacent(CardSlot slot, bool adjacentOnLeft)
        {
            List<CardSlot> row = slot.IsPlayerSlot ? playerSlots : opponentSlots;
            int index = slot.Index + (adjacentOnLeft ? -1 : 1);
            return index >= 0 && index < row.Count ? row[index] : null;
        }

        public void AssignCardToSlot(PlayableCard card, CardSlot slot)
        {
            if (card.slot != null && card.slot.Card == card)
                card.slot.Card = null;
            slot.Card = card;
            card.slot = slot;
        }

        /// <summary>A new card for the side of that slot, placed there; with resolveTriggers its sigils fire as it lands.</summary>
        public IEnumerator CreateCardInSlot(CardInfo info, CardSlot slot, float transitionLength = 2f, bool resolveTriggers = true)
        {
            PlayableCard card = PlayableCard.Create(info, !slot.IsPlayerSlot);
            AssignCardToSlot(card, slot);
            if (resolveTriggers)
                yield return card.Trigger(receiver => receiver.RespondsToResolveOnBoard(), receiver => receiver.OnResolveOnBoard());
        }

        /// <summary>
        /// Asks the player for a slot, taken from <see cref="PlayerChoices"/>, until a valid one is picked or the
        /// cancel condition holds.
        /// </summary>
        public IEnumerator ChooseTarget(List<CardSlot> allTargets, List<CardSlot> validTargets, Action<CardSlot> targetSelectedCallback,
            Action<CardSlot> invalidTargetCallback, Action<CardSlot> slotCursorEnterCallback, Func<bool> cancelCondition, CursorType cursor)
        {
            while (!cancelCondition())
            {
                if (!PlayerChoices.TryDequeue(out CardSlot choice))
                    throw new InvalidOperationException("The player is asked for a slot, and no input gives one");
                slotCursorEnterCallback(choice);
                if (validTargets.Contains(choice))
                {
                    targetSelectedCallback(choice);
                    yield break;
                }
                invalidTargetCallback(choice);
            }
        }

        /// <summary>Fires a trigger on each card on the board, as the board stood before the first fired.</summary>
        public IEnumerator TriggerCardsOnBoard(Func<PlayableCard, IEnumerator> trigger)
        {
            foreach (PlayableCard card in AllSlots.Select(slot => slot.Card).Where(card => card != null).ToList())
                if (!card.Dead)
                    yield return trigger(card);
        }
    }

    /// <summary>The host's turn steps, for callers to drive.</summary>
    public class TurnManager
    {
        /// <summary>Damage that reached each player directly.</summary>
        public int PlayerDamage, OpponentDamage;

        public IEnumerator DoUpkeep(bool playerUpkeep) => Singleton<BoardManager>.Instance.TriggerCardsOnBoard(card =>
            card.Trigger(receiver => receiver.RespondsToUpkeep(playerUpkeep), receiver => receiver.OnUpkeep(playerUpkeep)));

        public IEnumerator DoTurnEnd(bool playerTurnEnd) => Singleton<BoardManager>.Instance.TriggerCardsOnBoard(card =>
            card.Trigger(receiver => receiver.RespondsToTurnEnd(playerTurnEnd), receiver => receiver.OnTurnEnd(playerTurnEnd)));

        /// <summary>
        /// Each card of the attacking side strikes its opposing slot: the card there takes the damage, unless the
        /// slot is empty, its card is face-down or the attacker flies; then the defending player takes it.
        /// </summary>
        public IEnumerator DoCombatPhase(bool playerIsAttacker)
        {
            BoardManager board = Singleton<BoardManager>.Instance;
            foreach (CardSlot slot in playerIsAttacker ? board.PlayerSlotsCopy : board.OpponentSlotsCopy)
            {
                PlayableCard attacker = slot.Card;
                if (attacker == null || attacker.Attack <= 0)
                    continue;
                PlayableCard defender = slot.opposingSlot.Card;
                if (defender == null || defender.FaceDown || attacker.HasAbility(Ability.Flying))
                {
                    if (playerIsAttacker)
                        OpponentDamage += attacker.Attack;
                    else
                        PlayerDamage += attacker.Attack;
                }
                else
                    yield return defender.TakeDamage(attacker.Attack, attacker);
            }
        }
    }

    public class ResourcesManager
    {
        public int PlayerBones;
        public int PlayerEnergy;

        public IEnumerator AddBones(int amount, CardSlot slot = null)
        {
            PlayerBones += amount;
            yield break;
        }
    }

    public class PlayerHand
    {
        public List<PlayableCard> CardsInHand { get; } = new List<PlayableCard>();

        /// <summary>The card being played, until it has resolved on the board.</summary>
        public PlayableCard ChoosingSlotCard { get; private set; }

        public void RemoveCardFromHand(PlayableCard card) => CardsInHand.Remove(card);

        /// <summary>A drawn card joins the hand, and the sigils of the cards on the board that watch draws fire.</summary>
        public IEnumerator AddCardToHand(PlayableCard card)
        {
            CardsInHand.Add(card);
            yield return Singleton<BoardManager>.Instance.TriggerCardsOnBoard(other =>
                other.Trigger(receiver => receiver.RespondsToOtherCardDrawn(card), receiver => receiver.OnOtherCardDrawn(card)));
        }

        /// <summary>
        /// Plays a card from the hand onto a free slot, where it resolves. A spell takes no slot: it resolves and
        /// dies without one, so it can be cast on a full row (the spells plugin makes the game allow this).
        /// </summary>
        public IEnumerator PlayCardOnSlot(PlayableCard card, CardSlot slot)
        {
            bool spell = card.receivers.Exists(receiver => receiver is GlobalSpellAbility || receiver is TargetedSpellAbility);
            if (!spell && slot.Card != null)
                throw new InvalidOperationException("A card can only be played onto a free slot");
            ChoosingSlotCard = card;
            if (!spell)
                Singleton<BoardManager>.Instance.AssignCardToSlot(card, slot);
            yield return card.Trigger(receiver => receiver.RespondsToResolveOnBoard(), receiver => receiver.OnResolveOnBoard());
            RemoveCardFromHand(card);
            ChoosingSlotCard = null;
        }
    }

    public class CardSpawner
    {
        public IEnumerator SpawnCardToHand(CardInfo info, float spawnDelay) => SpawnCardToHand(info, null, spawnDelay);

        public IEnumerator SpawnCardToHand(CardInfo info, List<CardModificationInfo> temporaryMods, float spawnDelay)
        {
            PlayableCard card = PlayableCard.Create(info, false);
            temporaryMods?.ForEach(card.AddTemporaryMod);
            yield return Singleton<PlayerHand>.Instance.AddCardToHand(card);
        }
    }

    public class CardDrawPiles
    {
        /// <summary>The player's deck, top card first.</summary>
        public List<CardInfo> Deck { get; } = new List<CardInfo>();

        /// <summary>Draws the top card of that deck (of <see cref="Deck"/> when null) into the hand.</summary>
        public IEnumerator DrawCardFromDeck(List<CardInfo> deck = null, Action<PlayableCard> cardDrawnCallback = null)
        {
            deck ??= Deck;
            if (deck.Count == 0)
                yield break;
            PlayableCard card = PlayableCard.Create(deck[0], false);
            deck.RemoveAt(0);
            yield return Singleton<PlayerHand>.Instance.AddCardToHand(card);
            cardDrawnCallback?.Invoke(card);
        }
    }

    public class ViewManager
    {
        // Only the camera would move, and nothing is drawn.
        public void SwitchToView(View view, bool immediate = false, bool lockAfter = false)
        {
        }
    }

    public static class GlitchOutAssetEffect
    {
        // A sound only.
        public static void PlayGlitchSound(Vector3 position)
        {
        }
    }

    /// <summary>The card's animations: nothing is drawn here, so they do nothing.</summary>
    public class CardAnimationController
    {
        public void PlayDeathAnimation(bool playSound = true)
        {
        }

        public void StrongNegationEffect()
        {
        }
    }

    public class PlayableCard : MonoBehaviour
    {
        private readonly List<CardModificationInfo> temporaryMods = new List<CardModificationInfo>();
        internal readonly List<TriggerReceiver> receivers = new List<TriggerReceiver>();
        private int damage;

        /// <summary>A card for the player's side, or for the opponent's, with the behaviours of its sigils.</summary>
        public static PlayableCard Create(CardInfo info, bool opponentCard)
        {
            PlayableCard card = new GameObject(info.name).AddComponent<PlayableCard>();
            card.OpponentCard = opponentCard;
            card.SetInfo(info);
            return card;
        }

        public CardInfo Info { get; private set; }
        public CardSlot slot;
        /// <summary>Where it stands or stood: a card that died still knows its slot.</summary>
        public CardSlot Slot => slot;
        public bool OpponentCard { get; private set; }
        public bool Dead { get; private set; }
        public bool FaceDown { get; private set; }
        /// <summary>What a face-down card shows in place of its back, if anything.</summary>
        public Sprite FaceDownArt { get; private set; }
        public CardAnimationController Anim { get; } = new CardAnimationController();

        public int Attack => (receivers.OfType<VariableStatBehaviour>().FirstOrDefault()?.GetStatValue() ?? Info.baseAttack)
            + temporaryMods.Sum(mod => mod.attackAdjustment);
        public int MaxHealth => Info.baseHealth + temporaryMods.Sum(mod => mod.healthAdjustment);
        public int Health => MaxHealth - damage;

        public bool HasAbility(Ability ability) =>
            Info.abilities.Contains(ability) || temporaryMods.Exists(mod => mod.abilities.Contains(ability));

        /// <summary>Changes its stats; a sigil that the mod adds gets its behaviour at once.</summary>
        public void AddTemporaryMod(CardModificationInfo mod)
        {
            temporaryMods.Add(mod);
            mod.abilities.ForEach(AddAbilityBehaviour);
        }

        public void HealDamage(int damage) => this.damage = Math.Max(0, this.damage - damage);

        /// <summary>Its own take-damage sigils fire; at 0 health it dies.</summary>
        public IEnumerator TakeDamage(int damage, PlayableCard attacker)
        {
            this.damage += damage;
            yield return Trigger(receiver => receiver.RespondsToTakeDamage(attacker), receiver => receiver.OnTakeDamage(attacker));
            if (Health <= 0)
                yield return Die(false, attacker);
        }

        /// <summary>
        /// Once only: it leaves its slot, a player's card gives the player 1 bone, and its own die sigils fire.
        /// </summary>
        public IEnumerator Die(bool wasSacrifice, PlayableCard killer = null, bool playSound = true)
        {
            if (Dead)
                yield break;
            Dead = true;
            if (slot != null && slot.Card == this)
                slot.Card = null;
            if (!OpponentCard)
                yield return Singleton<ResourcesManager>.Instance.AddBones(1, slot);
            yield return Trigger(receiver => receiver.RespondsToDie(wasSacrifice, killer), receiver => receiver.OnDie(wasSacrifice, killer));
            // The game's ice cube sigil: the linked card takes the freed slot.
            if (HasAbility(Ability.IceCube) && Info.iceCube != null)
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(Info.iceCube, slot);
        }

        // The stand-in takes no pointer input, so there is nothing to enable.
        public void SetInteractionEnabled(bool enabled)
        {
        }

        public void SetFaceDown(bool faceDown, Sprite faceDownArt = null)
        {
            FaceDown = faceDown;
            FaceDownArt = faceDown ? faceDownArt : null;
        }

        /// <summary>Becomes another card where it stands: that card's stats and sigils, unhurt and unmodified.</summary>
        public IEnumerator TransformIntoCard(CardInfo info)
        {
            temporaryMods.Clear();
            damage = 0;
            SetInfo(info);
            yield break;
        }

        /// <summary>
        /// The player uses one of its activated sigils: refused when the player's bones or energy fall short of
        /// its cost, else the cost is paid and the sigil acts.
        /// </summary>
        public IEnumerator ActivateAbility(Ability ability) =>
            receivers.OfType<ActivatedAbilityBehaviour>().First(behaviour => behaviour.Ability == ability).TryActivate();

        /// <summary>Runs the trigger on each of its behaviours that responds to it.</summary>
        public IEnumerator Trigger(Func<TriggerReceiver, bool> respondsTo, Func<TriggerReceiver, IEnumerator> trigger)
        {
            foreach (TriggerReceiver receiver in receivers.ToList())
                if (respondsTo(receiver))
                    yield return trigger(receiver);
        }

        private void SetInfo(CardInfo info)
        {
            Info = info;
            receivers.Clear();
            info.abilities.ForEach(AddAbilityBehaviour);
            foreach (SpecialTriggeredAbility special in info.specialAbilities)
                AddBehaviour(NewSpecialAbility.specialAbilities.Find(added => added.specialTriggerBehaviour == special)?.abilityBehaviour);
        }

        // The content API tells the game which behaviour runs each sigil it added; the game's own sigils have none here.
        private void AddAbilityBehaviour(Ability ability) =>
            AddBehaviour(NewAbility.abilities.Find(added => added.ability == ability)?.abilityBehaviour);

        private void AddBehaviour(Type behaviourType)
        {
            if (behaviourType == null)
                return;
            var receiver = (TriggerReceiver)gameObject.AddComponent(behaviourType);
            receiver.Card = this;
            receivers.Add(receiver);
        }
    }

    /// <summary>The triggers that the game fires on a card's behaviours; by default none responds.</summary>
    public abstract class TriggerReceiver : MonoBehaviour
    {
        public PlayableCard Card { get; internal set; }

        public virtual bool RespondsToResolveOnBoard() => false;
        public virtual IEnumerator OnResolveOnBoard() { yield break; }

        public virtual bool RespondsToUpkeep(bool playerUpkeep) => false;
        public virtual IEnumerator OnUpkeep(bool playerUpkeep) { yield break; }

        public virtual bool RespondsToTurnEnd(bool playerTurnEnd) => false;
        public virtual IEnumerator OnTurnEnd(bool playerTurnEnd) { yield break; }

        public virtual bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => false;
        public virtual IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) { yield break; }

        public virtual bool RespondsToTakeDamage(PlayableCard source) => false;
        public virtual IEnumerator OnTakeDamage(PlayableCard source) { yield break; }

        public virtual bool RespondsToOtherCardDrawn(PlayableCard card) => false;
        public virtual IEnumerator OnOtherCardDrawn(PlayableCard card) { yield break; }

        public virtual bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) => false;
        public virtual IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker) { yield break; }
    }

    /// <summary>The behaviour of a sigil.</summary>
    public abstract class AbilityBehaviour : TriggerReceiver
    {
        public abstract Ability Ability { get; }

        // The rulebook's and the card's animations: nothing is drawn here.
        protected IEnumerator LearnAbility(float startDelay = 0f) { yield break; }
        protected IEnumerator PreSuccessfulTriggerSequence() { yield break; }
    }

    public abstract class ActivatedAbilityBehaviour : AbilityBehaviour
    {
        protected virtual int BonesCost => 0;
        protected virtual int EnergyCost => 0;

        public abstract IEnumerator Activate();

        internal IEnumerator TryActivate()
        {
            ResourcesManager resources = Singleton<ResourcesManager>.Instance;
            if (resources.PlayerBones < BonesCost || resources.PlayerEnergy < EnergyCost)
                yield break;
            resources.PlayerBones -= BonesCost;
            resources.PlayerEnergy -= EnergyCost;
            yield return Activate();
        }
    }

    /// <summary>
    /// At the end of its owner's turn the card moves one slot, to the right first, turning round when that way is
    /// missing or taken.
    /// </summary>
    public abstract class Strafe : AbilityBehaviour
    {
        protected bool movingLeft;

        public override bool RespondsToTurnEnd(bool playerTurnEnd) => Card.OpponentCard != playerTurnEnd;

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            BoardManager board = Singleton<BoardManager>.Instance;
            CardSlot slotLeft = Card.Slot;
            CardSlot destination = board.GetAdjacent(slotLeft, movingLeft);
            if (destination == null || destination.Card != null)
            {
                movingLeft = !movingLeft;
                destination = board.GetAdjacent(slotLeft, movingLeft);
            }
            if (destination == null || destination.Card != null)
                yield break;
            board.AssignCardToSlot(Card, destination);
            yield return PostSuccessfulMoveSequence(slotLeft);
        }

        public virtual IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot) { yield break; }
    }

    /// <summary>A sigil that puts a card in the hand.</summary>
    public abstract class DrawCreatedCard : AbilityBehaviour
    {
        public abstract CardInfo CardToDraw { get; }

        protected IEnumerator CreateDrawnCard()
        {
            yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardToDraw, 0.25f);
        }
    }

    /// <summary>The behaviour of a special triggered ability.</summary>
    public abstract class SpecialCardBehaviour : TriggerReceiver
    {
    }

    /// <summary>A special ability with a stat icon: the value it gives replaces the card's shown attack.</summary>
    public abstract class VariableStatBehaviour : SpecialCardBehaviour
    {
        protected internal abstract int GetStatValue();
    }
}
