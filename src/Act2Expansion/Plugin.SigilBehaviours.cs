/*
 * Card ability behaviours that run as game coroutines, each reacting to one trigger: end of turn,
 * death, damage taken, a card drawn, the card resolving on the board, a strafe move, or an
 * activation paid for with energy, bones or a sacrifice. Several of them build multi-stage board
 * combos. They check the names of the cards in fixed player slots, clear the player's row with
 * heavy damage, and then place new cards by name. The torso ability creates the egg and hands the
 * player three cultists, and the egg ability looks for exactly those cards. Discarding the hand
 * uses the same loop in several places, and that loop always leaves out the card the player is
 * currently placing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BepInEx;
using DiskCardGame;
using APIPlugin;
using System.Linq;
using HarmonyLib;
using Infiniscryption.Spells.Sigils;

using static Act2Expansion.Plugin;
using Act2Expansion;

namespace Act2Expansion
{
    public partial class Plugin : BaseUnityPlugin
    {
        public partial class EdaxioTorso : AbilityBehaviour
        {
            /// <summary>
            /// When the player's four slots hold hands, head, torso and feet in that order, this
            /// clears the row and replaces it with the egg stage and three cultist cards in hand.
            /// </summary>
            public override IEnumerator OnTurnEnd(bool playerTurnEnd)
            {
                // Every slot is checked for a card before its name is read, because reading Info
                // from an empty slot would fail. Indexes 0 to 3 are used, so the player row must
                // have at least four slots.
                if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[0].Card != null &&
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card != null &&
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card != null &&
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy[3].Card != null)
                {
                    if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[0].Card.Info.name == "TyrantsHands" &&
                        Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card.Info.name == "TyrantsHead" &&
                        Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card.Info.name == "TyrantsTorso" &&
                        Singleton<BoardManager>.Instance.PlayerSlotsCopy[3].Card.Info.name == "TyrantsFeet")
                    {
                        // Each card in the player row takes 99999 damage, which is far more than
                        // any normal health.
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        // This second pass reaches any card that is still in a slot after the
                        // first pass has resolved.
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        yield return new WaitForSeconds(0.5f);
                        // The egg goes into the third slot (index 2), which is where the egg
                        // ability expects "Exadio_Egg". The three cultists go to hand so that the
                        // player can place them in slots 0, 1 and 3.
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Exadio_Egg"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[2], 1f, true);
                        yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName("GreenCultist"), null, 0.25f);
                        yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName("OrangeCultist"), null, 0.25f);
                        yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName("BlueCultist"), null, 0.25f);
                        yield return new WaitForSeconds(0.25f);
                    }
                }
            }
        }

        /// <summary>
        /// Second combo stage: at the end of its owner's turn, when the row reads green cultist,
        /// orange cultist, egg, blue cultist, the row is cleared, the hand is discarded and
        /// "Edaxio" is created in the third slot.
        /// </summary>
        public class EdaxioEgg : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return EdaxioEgg.ability;
                }
            }
            public override bool RespondsToTurnEnd(bool playerTurnEnd)
            {
                // A player card has OpponentCard false, so it responds when playerTurnEnd is true.
                // An opponent card responds only at the end of the opponent's turn.
                return base.Card != null && base.Card.OpponentCard != playerTurnEnd;
            }
            public override IEnumerator OnTurnEnd(bool playerTurnEnd)
            {
                // All four slots must be occupied before any names are compared. A single empty
                // slot is enough to skip the whole combo.
                if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[0].Card != null &&
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card != null &&
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card != null &&
                    Singleton<BoardManager>.Instance.PlayerSlotsCopy[3].Card != null)
                {
                    // The order must match exactly. The egg must be at index 2, which is the slot
                    // the torso stage fills.
                    if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[0].Card.Info.name == "GreenCultist" &&
                        Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card.Info.name == "OrangeCultist" &&
                        Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card.Info.name == "Exadio_Egg" &&
                        Singleton<BoardManager>.Instance.PlayerSlotsCopy[3].Card.Info.name == "BlueCultist")
                    {
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);

                        // The trigger animation plays after the row is cleared, so it runs with
                        // the board already empty.
                        yield return this.PreSuccessfulTriggerSequence();
                        
                        yield return new WaitForSeconds(0.25f);
                        // FindAll builds a separate list, so removing cards from the hand does not
                        // disturb the loop. The card the player is holding while choosing a slot
                        // is left out and is not discarded.
                        List<PlayableCard> toDiscard = Singleton<PlayerHand>.Instance.CardsInHand.FindAll((PlayableCard x) => x != Singleton<PlayerHand>.Instance.ChoosingSlotCard);
                        while (toDiscard.Count > 0)
                        {
                            toDiscard[0].SetInteractionEnabled(false);
                            toDiscard[0].Anim.PlayDeathAnimation(true);
                            // Destruction is delayed by one second so the death animation started
                            // above can play. The card leaves the hand's list at once.
                            Destroy(toDiscard[0].gameObject, 1f);
                            Singleton<PlayerHand>.Instance.RemoveCardFromHand(toDiscard[0]);
                            toDiscard.RemoveAt(0);
                        }
                        // The one-second wait matches the delayed destruction, so discarded cards
                        // are gone before Edaxio appears.
                        yield return new WaitForSeconds(1f);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Edaxio"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[2], 1f, true);
                    }
                }
            }
        }

        /// <summary>
        /// When this card dies, the player's row is cleared and "Jǫrmungandr" is created in the
        /// first slot. This fires on any death, sacrifice or not.
        /// </summary>
        public class ElkBaitSpell : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return ElkBaitSpell.ability;
                }
            }
            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return true;
            }
            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                yield return base.PreSuccessfulTriggerSequence();
                foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                    if (slot.Card != null)
                        yield return slot.Card.TakeDamage(99999, null);
                foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                    if (slot.Card != null)
                        yield return slot.Card.TakeDamage(99999, null);
                // The ability is marked learned before the new card appears, so the trigger is
                // announced before the board changes.
                yield return base.LearnAbility(0.75f);
                // The created card carries the same name that JǫrmungandrKillHand searches the
                // board for.
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Jǫrmungandr"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[0], 1f, true);
            }
        }

        /// <summary>
        /// Each time the carrier takes damage, a random undead card is created through the
        /// DrawCreatedCard base.
        /// </summary>
        public class Gravestone : DrawCreatedCard
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return Gravestone.ability;
                }
            }
            public override bool RespondsToTakeDamage(PlayableCard source)
            {
                // Any damage from any source triggers this, so two hits in one turn create two
                // cards.
                return true;
            }
        public override CardInfo CardToDraw
        {
            get
            {
                // The list is rebuilt on each read, so every call picks again.
                List<string> cards = new List<string> { "Skeleton", "Zombie", "FrankNStein", "Family", "DrownedSoul", "Banshee", "Necromancer", "Poltergeist" };
                // Random.Range with int arguments excludes the upper bound, so the result is 0 to
                // 7 and every entry can be chosen. For example, a roll of 7 gives "Poltergeist".
                return CardLoader.GetCardByName(cards[UnityEngine.Random.Range(0, cards.Count)]);
            }
        }
            public override IEnumerator OnTakeDamage(PlayableCard source)
            {
                yield return base.PreSuccessfulTriggerSequence();
                base.Card.Anim.StrongNegationEffect();
                yield return new WaitForSeconds(0.4f);
                // CreateDrawnCard reads CardToDraw, so the random choice is made here, after the
                // negation effect and the pause.
                yield return base.CreateDrawnCard();
                yield return base.LearnAbility(0.5f);
                yield break;
            }
        }

        /// <summary>
        /// When this card dies, every empty slot on both sides of the board is filled with a
        /// Skeleton.
        /// </summary>
        public class ChaosOrb : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return ChaosOrb.ability;
                }
            }
            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return true;
            }

            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                // The view switches to the board first so the player sees the skeletons appear.
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);
                yield return base.PreSuccessfulTriggerSequence();
                // AllSlots covers both the player and opponent rows. Occupied slots are skipped,
                // so only gaps get skeletons.
                foreach (CardSlot cardSlot in Singleton<BoardManager>.Instance.AllSlots)
                {
                    if (cardSlot.Card == null)
                    {
                        // The last argument is false, which differs from the other creations in
                        // this file that pass true.
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Skeleton"), cardSlot, 0.15f, false);
                    }
                }
                yield return base.LearnAbility(0.5f);
                yield break;
            }
        }

        /// <summary>
        /// Discards the player's hand when this card resolves on the board. It also discards the
        /// hand whenever another card is drawn while a "Jǫrmungandr" or "Edaxio" card is on the
        /// board.
        /// </summary>
        public class JǫrmungandrKillHand : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return JǫrmungandrKillHand.ability;
                }
            }
            public override bool RespondsToOtherCardDrawn(PlayableCard card)
            {
                return true;
            }
            public override bool RespondsToResolveOnBoard()
            {
                return true;
            }
            /// <summary>
            /// Each draw scans both rows for either named card. With no match on the board, nothing
            /// happens.
            /// </summary>
            public override IEnumerator OnOtherCardDrawn(PlayableCard card)
            {
                foreach (CardSlot cardSlot in Singleton<BoardManager>.Instance.AllSlots)
                {
                    // The null check comes before each name comparison so that empty slots are
                    // passed over safely.
                    if ((cardSlot.Card != null && cardSlot.Card.Info.name == "Jǫrmungandr") || (cardSlot.Card != null && cardSlot.Card.Info.name == "Edaxio"))
                    {
                        yield return this.PreSuccessfulTriggerSequence();

                        yield return new WaitForSeconds(0.02f);
                        Log.LogWarning("Triggered");
                        // Same discard as the egg stage. The drawn card is in the hand by now, so
                        // it is discarded too unless it is the card being placed.
                        List<PlayableCard> toDiscard = Singleton<PlayerHand>.Instance.CardsInHand.FindAll((PlayableCard x) => x != Singleton<PlayerHand>.Instance.ChoosingSlotCard);
                        while (toDiscard.Count > 0)
                        {
                            toDiscard[0].SetInteractionEnabled(false);
                            toDiscard[0].Anim.PlayDeathAnimation(true);
                            Destroy(toDiscard[0].gameObject, 1f);
                            Singleton<PlayerHand>.Instance.RemoveCardFromHand(toDiscard[0]);
                            toDiscard.RemoveAt(0);
                        }
                        yield return base.LearnAbility(0.5f);
                        // Leaving right after the first match means two matching cards on the
                        // board still discard the hand only once per draw.
                        yield break;
                    }
                }
                yield break;
            }

        /// <summary>
        /// When the carrier lands on the board, the rest of the hand is discarded. The carrier
        /// itself is no longer in the hand at that point.
        /// </summary>
        public override IEnumerator OnResolveOnBoard()
        {
            yield return this.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.25f);
            List<PlayableCard> toDiscard = Singleton<PlayerHand>.Instance.CardsInHand.FindAll((PlayableCard x) => x != Singleton<PlayerHand>.Instance.ChoosingSlotCard);
            while (toDiscard.Count > 0)
            {
                toDiscard[0].SetInteractionEnabled(false);
                toDiscard[0].Anim.PlayDeathAnimation(true);
                Destroy(toDiscard[0].gameObject, 1f);
                Singleton<PlayerHand>.Instance.RemoveCardFromHand(toDiscard[0]);
                toDiscard.RemoveAt(0);
            }
            yield return base.LearnAbility(0.5f);
        }
    }

        /// <summary>
        /// Strafe variant that drops a serpent segment into each empty slot it passes through: a
        /// tail first, then two bodies. Movement continues through the Strafe base after that.
        /// </summary>
        public class Jǫrmungandrmove : Strafe
        {
            public static Ability ability;

            /// <summary>
            /// Per-instance counter of segments placed. It rises only when a segment is actually
            /// created, so a move onto an occupied slot does not use up a stage.
            /// </summary>
            public int TimesMoved = 0;
            
            public override Ability Ability
            {
                get
                {
                    return Jǫrmungandrmove.ability;
                }
            }
            public override IEnumerator PostSuccessfulMoveSequence(CardSlot cardSlot)
            {
                // A segment is placed only if the given slot is empty, and the counter is left as
                // it is otherwise.
                if (cardSlot.Card == null)
                {
            // Stages 0 → tail, 1 → body, 2 → body. From stage 3 onward nothing more is spawned, so
            // one instance leaves at most three segments behind it.
            if (TimesMoved == 0)
            {
            yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("JǫrmungandrTail"), cardSlot, 0.1f, true);
            TimesMoved += 1;
            Log.LogWarning(TimesMoved);
            }
            else if (TimesMoved == 1)
            {
            yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("JǫrmungandrBody"), cardSlot, 0.1f, true);
            TimesMoved += 1;
            Log.LogWarning(TimesMoved);
            }
            else if (TimesMoved == 2)
            {
            yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("JǫrmungandrBody"), cardSlot, 0.1f, true);
            TimesMoved += 1;
                    CardModificationInfo cardModificationInfo = new CardModificationInfo();
                    cardModificationInfo.negateAbilities.Add(Ability);
            Log.LogWarning(TimesMoved);
            }
            else
            {
            // With all segments placed, the move sequence ends without spawning anything.
            yield break;
            }
            }
                yield break;
            }
        }

        /// <summary>
        /// At the end of its owner's turn, the card splits into copies of "MagetosisCard" that fill
        /// itself and its free neighbouring slots.
        /// </summary>
        public class Magetosis : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return Magetosis.ability;
                }
            }
            public override bool RespondsToTurnEnd(bool playerTurnEnd)
            {
                return base.Card != null && base.Card.OpponentCard != playerTurnEnd;
            }
            public override IEnumerator OnTurnEnd(bool playerTurnEnd)
            {
                Log.LogWarning("Exploded");

                // Both neighbours and their emptiness are read before the card dies, because
                // afterwards base.Card.Slot no longer refers to this card's place.
                CardSlot toLeft = Singleton<BoardManager>.Instance.GetAdjacent(base.Card.Slot, true);
                CardSlot toRight = Singleton<BoardManager>.Instance.GetAdjacent(base.Card.Slot, false);

                bool toLeftValid = toLeft != null && toLeft.Card == null;
                bool toRightValid = toRight != null && toRight.Card == null;

                yield return base.PreSuccessfulTriggerSequence();

                // With both sides free, the card dies and leaves its own slot empty. Two copies
                // then appear, one on each side.
                if (toLeftValid && toRightValid)
                {
                    yield return base.Card.Die(true, null, true);
                }
                else
                {
                    // If at most one side is free, the card is replaced by a copy in its own slot.
                    // One free side gives two copies, and no free side gives one. The slot is kept
                    // first, since dying takes the card out of it.
                    CardSlot ownSlot = base.Card.Slot;
                    yield return base.Card.Die(true, null, true);
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("MagetosisCard"), ownSlot, 0.15f, true);
                }

                // Example: left free and right occupied gives one copy in the old slot and one on
                // the left. With both sides blocked, only the copy in the old slot appears.
                if (toLeftValid)
                {
                    yield return new WaitForSeconds(0.1f);
                    yield return SpawnCardOnSlot(toLeft);
                }

                if (toRightValid)
                {
                    yield return new WaitForSeconds(0.1f);
                    yield return SpawnCardOnSlot(toRight);
                }
            }

            /// <summary>
            /// Helper that creates one copy in the given slot with the same timing as the copy
            /// placed in the card's own slot.
            /// </summary>
            private IEnumerator SpawnCardOnSlot(CardSlot slot)
            {
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("MagetosisCard"), slot, 0.15f, true);
            }
        }

        /// <summary>
        /// When this card dies, every card on the board takes 1 damage, the opponent's row first
        /// and then the player's.
        /// </summary>
        public class Meteorspell : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return Meteorspell.ability;
                }
            }
            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return true;
            }
            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                yield return base.PreSuccessfulTriggerSequence();
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);

                // Each card is hit once, so only cards with exactly 1 health left die from this.
                foreach (CardSlot slot in Singleton<BoardManager>.Instance.OpponentSlotsCopy)
                    if (slot.Card != null)
                        yield return slot.Card.TakeDamage(1, null);
                foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                    if (slot.Card != null)
                        yield return slot.Card.TakeDamage(1, null);
                yield return base.LearnAbility(0.5f);

                // The view returns to the default only after the damage and the learn animation
                // have finished.
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
            }
        }

        /// <summary>
        /// When this card dies, the hand is discarded. Then the player's middle two slots are
        /// checked for a Revenant and Draugr pair, and the row is rebuilt as a mirrored four-card
        /// formation.
        /// </summary>
        public class PearlSigil2 : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return PearlSigil2.ability;
                }
            }
            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return true;
            }
            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                yield return base.PreSuccessfulTriggerSequence();
                yield return new WaitForSeconds(0.25f);
                // Same discard as elsewhere: a fresh list, the card being placed is kept, and
                // destruction is delayed one second for the animation.
                List<PlayableCard> toDiscard = Singleton<PlayerHand>.Instance.CardsInHand.FindAll((PlayableCard x) => x != Singleton<PlayerHand>.Instance.ChoosingSlotCard);
                while (toDiscard.Count > 0)
                {
                    toDiscard[0].SetInteractionEnabled(false);
                    toDiscard[0].Anim.PlayDeathAnimation(true);
                    Destroy(toDiscard[0].gameObject, 1f);
                    Singleton<PlayerHand>.Instance.RemoveCardFromHand(toDiscard[0]);
                    toDiscard.RemoveAt(0);
                }
                yield return base.LearnAbility(0.5f);
                // If either middle slot is empty, the board is left as it is. Only the hand
                // discard above has happened.
                if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card != null && Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card != null)
                {
                    // Revenant at index 1 and Draugr at index 2 produce Draugr, TyrantDraugr,
                    // TyrantRevenant, Revenant across slots 0 to 3.
                    if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card.Info.name == "Revenant"
                        && Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card.Info.name == "Draugr")
                    {
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        yield return new WaitForSeconds(0.5f);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Draugr"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[0], 1f, true);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("TyrantDraugr"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[1], 1f, true);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("TyrantRevenant"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[2], 1f, true);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Revenant"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[3], 1f, true);
                    }
                    else if (Singleton<BoardManager>.Instance.PlayerSlotsCopy[1].Card.Info.name == "Draugr"
                        && Singleton<BoardManager>.Instance.PlayerSlotsCopy[2].Card.Info.name == "Revenant")
                    {
                        // The row is cleared twice before rebuilding, so every slot is empty when
                        // the new cards are created.
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        yield return new WaitForSeconds(0.5f);
                        // The swapped pair, Draugr then Revenant, gives the mirror image:
                        // Revenant, TyrantRevenant, TyrantDraugr, Draugr.
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Revenant"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[0], 1f, true);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("TyrantRevenant"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[1], 1f, true);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("TyrantDraugr"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[2], 1f, true);
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Draugr"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[3], 1f, true);
                    }
                    else
                    {
                        // Two occupied middle slots that hold any other pair still get the row
                        // cleared, with nothing created afterwards.
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                        foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                            if (slot.Card != null)
                                yield return slot.Card.TakeDamage(99999, null);
                    }
                }
            }
        }

        /// <summary>
        /// When this card dies, the whole hand is discarded, as with the pearl. Then, if the player's row is Wall,
        /// Wall-droid, Wall-droid, Wall, it is rebuilt as the four pieces of the Fortress; any other row is cleared.
        /// </summary>
        public class PowerCore : AbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return PowerCore.ability;
                }
            }
            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return true;
            }
            /// <summary>
            /// The hand is discarded, and the card names in the row are compared before anything is
            /// cleared.
            /// </summary>
            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                yield return base.PreSuccessfulTriggerSequence();
                // FindAll gives a separate list, so removing each card from the hand while
                // iterating is allowed.
                foreach (PlayableCard card in Singleton<PlayerHand>.Instance.CardsInHand.FindAll((PlayableCard x) => x != Singleton<PlayerHand>.Instance.ChoosingSlotCard))
                {
                    card.SetInteractionEnabled(false);
                    card.Anim.PlayDeathAnimation(true);
                    Destroy(card.gameObject, 1f);
                    Singleton<PlayerHand>.Instance.RemoveCardFromHand(card);
                }
                yield return base.LearnAbility(0.5f);
                // The names are captured before the damage pass, because clearing empties the
                // slots. Empty slots map to null, so any empty slot makes the match fail. The row
                // must also have exactly four slots for SequenceEqual to succeed.
                bool fortress = Singleton<BoardManager>.Instance.PlayerSlotsCopy.ConvertAll((CardSlot slot) => slot.Card?.Info.name)
                    .SequenceEqual(new List<string> { "wall", "waldroid", "waldroid", "wall" });
                // Every occupied player slot is hit whether or not the layout matched.
                foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                    if (slot.Card != null)
                        yield return slot.Card.TakeDamage(99999, null);
                // The four fortress pieces are created only for a matching layout, left to right
                // across slots 0 to 3.
                if (fortress)
                {
                    yield return new WaitForSeconds(0.5f);
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Fortressleftside"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[0], 1f, true);
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Fortressleftmid"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[1], 1f, true);
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Fortressrightmid"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[2], 1f, true);
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Fortressrightside"), Singleton<BoardManager>.Instance.PlayerSlotsCopy[3], 1f, true);
                }
            }
        }

        /// <summary>
        /// Activated ability: for 4 energy, one "antbot" card is added to the player's hand.
        /// </summary>
        public class ActivatedAnt : ActivatedAbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return ActivatedAnt.ability;
                }
            }
            /// <summary>
            /// ActivatedAbilityBehaviour charges this energy for each activation.
            /// </summary>
            protected override int EnergyCost
            {
                get
                {
                    return 4;
                }
            }
            public override IEnumerator Activate()
            {
                // No target is chosen. The new card goes straight to the hand.
                yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName("antbot"), 0.25f);
                yield return new WaitForSeconds(0.25f);
            }
        }

        /// <summary>
        /// Activated ability: for 2 bones, the card heals to full health.
        /// </summary>
        public class ActivatedBones : ActivatedAbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return ActivatedBones.ability;
                }
            }
            protected override int BonesCost
            {
                get
                {
                    return 2;
                }
            }
            public override IEnumerator Activate()
            {

                // The amount healed is MaxHealth minus current Health. For example, max 5 at 2
                // health heals 3, and a card already at full health heals 0.
                base.Card.HealDamage(base.Card.MaxHealth - base.Card.Health);
                yield return new WaitForSeconds(0.25f);
            }
        }

        /// <summary>
        /// Activated ability with no energy or bones cost. The player picks one of their own cards
        /// to die, and this card gains +1 attack for the turn.
        /// </summary>
        public class ActivatedBlood : ActivatedAbilityBehaviour
        {
            public static Ability ability;

            public override Ability Ability
            {
                get
                {
                    return ActivatedBlood.ability;
                }
            }
            public override IEnumerator Activate()
            {
                // Set only by the select callback, this flag keeps the choice running until a slot
                // has been picked.
                bool correctslotischoosen = false;
                while (!correctslotischoosen)
                {
                    // Every player slot is shown, and only the occupied ones are valid targets,
                    // using the sacrifice cursor.
                    yield return Singleton<BoardManager>.Instance.ChooseTarget(Singleton<BoardManager>.Instance.PlayerSlotsCopy, Singleton<BoardManager>.Instance.PlayerSlotsCopy.FindAll(delegate (CardSlot slot)
                    {
                        return slot.Card != null;
                    }), delegate (CardSlot slot)
                    {
                        // The death runs as its own coroutine so the select callback can return at
                        // once. This card is passed as the killer.
                        CustomCoroutine.Instance.StartCoroutine(slot.Card.Die(true, base.Card, true));
                        correctslotischoosen = true;
                    }, delegate (CardSlot slot)
                    {
                    }, delegate (CardSlot slot)
                    {
                    }, () => Singleton<BoardManager>.Instance.PlayerSlotsCopy.FindAll(delegate (CardSlot slot)
                    {
                        // The choice can be cancelled only when the player row holds no cards at
                        // all.
                        return slot.Card != null;
                    }).Count < 1, CursorType.Sacrifice);

                    // CardModificationInfo(1, 0) adds 1 attack and 0 health. As a temporary mod,
                    // it does not last beyond the turn.
                    if (correctslotischoosen) base.Card.AddTemporaryMod(new CardModificationInfo(1, 0));
                }
            }
        }

        public partial class ActivatedMove : ActivatedAbilityBehaviour
        {
            /// <summary>
            /// ActivatedMove's own ability id, read through the Ability property.
            /// </summary>
            public static Ability ability;
            protected bool movingLeft;

            public override Ability Ability
            {
                get
                {
                    return ActivatedMove.ability;
                }
            }
            /// <summary>
            /// Each move costs 2 energy through the ActivatedAbilityBehaviour base.
            /// </summary>
            protected override int EnergyCost
            {
                get
                {
                    return 2;
                }
            }
            public override IEnumerator Activate()
            {
                // Both neighbouring slots are found first. Either one may be null at the edge of
                // the row.
                CardSlot toLeft = Singleton<BoardManager>.Instance.GetAdjacent(base.Card.Slot, true);
                CardSlot toRight = Singleton<BoardManager>.Instance.GetAdjacent(base.Card.Slot, false);
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, false);
                yield return new WaitForSeconds(0.25f);
                // The neighbours are passed to DoStrafe after the board view has settled for a
                // quarter second.
                yield return base.StartCoroutine(DoStrafe(toLeft, toRight));
            }
        }
    }
}
