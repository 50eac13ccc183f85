/*
 * Registers several custom sigils and defines the behaviour classes that carry them out on the
 * board. Each Create method follows the same steps: it loads a PNG from the plugin's Artwork
 * folder, builds an AbilityInfo with rulebook text and a pixel icon, wraps it in a NewAbility
 * together with a behaviour type, and writes the resulting ability id into that type's static
 * field. The behaviour classes read that static field back through their Ability property, so a
 * Create method must run before any card with that sigil is used. Most behaviours react to game
 * triggers such as upkeep, turn end, a slot being targeted, resolving on the board or dying, and
 * work through the shared BoardManager, CardSpawner and ResourcesManager singletons.
 * CreateSoaringSkyes also fills a shared sprite that SoaringSkyes needs when it turns a card
 * face-down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using APIPlugin;
using BepInEx;
using DiskCardGame;
using UnityEngine;
using BepInEx.Logging;
using System.Runtime.CompilerServices;
using Infiniscryption.Spells.Sigils;


namespace Act2Expansion
{
	public partial class Plugin : BaseUnityPlugin
	{
		/// <summary>
		/// Unlike the other sigils here, this one is marked activated and is listed only as
		/// Part1Modular, not Part1Rulebook; the energy cost in its text is not set in this method.
		/// </summary>
		private NewAbility CreateEnergyforAnt()
		{
			// Info.Location is the full path of the plugin assembly, and removing the file name
			// leaves its folder. The Replace strips the path only when the assembly has exactly
			// that file name. File.ReadAllBytes throws if the PNG is not there.
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/activatedant.png"));

			// The 2x2 size is only a starting size: LoadImage resizes the texture to the PNG's own
			// width and height, so the Rect below covers the whole image.
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			// The sprite covers the full texture, with a centred pivot, at 100 pixels per unit.
			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.activated = true;
			info.powerLevel = 5;
			info.rulebookName = "Antactivate";
			info.rulebookDescription = "Pay 4 Energy for create 1 Ant-Dr01d in your Hand.";
			info.metaCategories = new List<AbilityMetaCategory> { 
		    AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			// NewAbility ties the info, the behaviour type and the texture together, and assigns
			// the ability id that is read back on the next line.
			NewAbility newAbility = new NewAbility(info, typeof(ActivatedAnt), texture, null);

			// ActivatedAnt.Ability returns this static field, so cards with the sigil only resolve
			// to it once this line has run.
			ActivatedAnt.ability = newAbility.ability;

			return newAbility;
		}

		private NewAbility CreatePowerCoreSigil()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/killcards.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "Gravestone";
			// This method only sets up the text and art; the formation check and the deaths it
			// describes are handled by PowerCore.
			info.rulebookDescription = "When [creature] is played, every Card on your Side of the Board and in your Hand will die, unless your Board formation is [ Wall, Wall-Droid, Wall-Droid, Wall].";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			NewAbility newAbility = new NewAbility(info, typeof(PowerCore), texture, null);

			PowerCore.ability = newAbility.ability;

			return newAbility;
		}

		private NewAbility CreateSoaringSkyes()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/soaring_skyes.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "Soaring Skyes";
			info.rulebookDescription = "[creature] flies so high opponent Creatures cannot hit it directly, and will instead attack the Cards owner." + "[creature] will also Strike the Opponent directly, even if there is a Creature opposing it.";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			// This second image is the art shown while a SoaringSkyes card is face-down.
			byte[] data2 = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/pixel_card_Sky.png"));

			soaringTex = new Texture2D(2, 2);
			soaringTex.LoadImage(data2);

			// texSprite2 is what SoaringSkyes.OnTurnEnd passes to SetFaceDown, so this method must
			// run before any soaring card reaches the end of its owner's turn.
			texSprite2 = Sprite.Create(soaringTex, new Rect(0f, 0f, soaringTex.width, soaringTex.height), new Vector2(0.5f, 0.5f), 100f);

			NewAbility newAbility = new NewAbility(info, typeof(SoaringSkyes), texture, null);

			SoaringSkyes.ability = newAbility.ability;

			return newAbility;

		}

		private NewAbility Createstatsupspell()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/statsup.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "Statup";
			info.rulebookDescription = "[creature] raises the Health and Attack of the Affected Card by 1.";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			NewAbility newAbility = new NewAbility(info, typeof(Statsupspell), texture, null);

			Statsupspell.ability = newAbility.ability;

			return newAbility;
		}

		private NewAbility CreateStoated()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/polymorph.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "GetStoated";
			info.rulebookDescription = "[creature] will turn into a Stoat at the start of the next Turn.";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			NewAbility newAbility = new NewAbility(info, typeof(Stoated), texture, null);

			// TurntoStoat attaches Stoated.ability to its target, so this id must be assigned
			// before any TurntoStoat sigil fires.
			Stoated.ability = newAbility.ability;

			return newAbility;
		}

		private NewAbility CreatTurnstoStoat()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/polymorph.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			// This uses the same art and rulebook name as CreateStoated but binds the TurntoStoat
			// behaviour, which hands the Stoated sigil to whatever card it targets.
			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "GetStoated";
			info.rulebookDescription = "The Creature affected by [creature] will turn into a Stoat.";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			NewAbility newAbility = new NewAbility(info, typeof(TurntoStoat), texture, null);

			TurntoStoat.ability = newAbility.ability;

			return newAbility;
		}

		private NewAbility CreateSoaringSkyBombDrop()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/soaring_skyes.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "Soaring Skyes";
			info.rulebookDescription = "[creature] flies so high opponent Creatures cannot hit it directly, and will instead attack the Cards owner." + "[creature] will also Strike the Opponent directly, even if there is a Creature opposing it.";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			// This uses the soaring art and text, but SkyBombDrop declares its own static ability
			// field, so it receives an id separate from SoaringSkyes.ability.
			NewAbility newAbility = new NewAbility(info, typeof(SkyBombDrop), texture, null);

			SkyBombDrop.ability = newAbility.ability;

			return newAbility;
		}

		private NewAbility CreateRevenantSummon()
		{
			byte[] data = File.ReadAllBytes(Path.Combine(Info.Location.Replace("LorsaNix.dll", ""), "Artwork/revenantspawn.png"));

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(data);

			Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

			AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
			info.powerLevel = 5;
			info.rulebookName = "Revenant Summon";
			info.rulebookDescription = "[creature] will summon a Revenant beside itself every turn";
			info.metaCategories = new List<AbilityMetaCategory> {
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular
			};
			info.pixelIcon = sprite;

			// The "Revenant Summon" sigil is bound to the QuadrupleStrike behaviour class.
			NewAbility newAbility = new NewAbility(info, typeof(QuadrupleStrike), texture, null);

			QuadrupleStrike.ability = newAbility.ability;

			return newAbility;
		}

		/// <summary>
		/// An activated sigil that costs 3 bones; each activation puts one ColorSpell card into the
		/// hand.
		/// </summary>
		public class Givediespell : ActivatedAbilityBehaviour
		{
			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			protected override int BonesCost
			{
				get
				{
					return 3;
				}
			}

			public override IEnumerator Activate()
			{
				yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName("ColorSpell"), 0.25f);
				// This extra 0.25 s wait comes after the spawn finishes, so repeated activations
				// do not overlap.
				yield return new WaitForSeconds(0.25f);
				yield break;
			}

			public static Ability ability;
		}

		public class AmbidexBoon : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			/// <summary>
			/// Both remaining branches return true, so the sigil responds whenever the targeted
			/// slot holds a card, on either side of the board.
			/// </summary>
			public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				if (slot.Card == null)
				{
					return false;
				}
				if (slot.IsPlayerSlot)
				{
					return true;
				}
				return true;
			}

			public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				if (slot.Card != null)
				{
					// This gives the target a temporary Ambidextrous sigil. It depends on
					// Ambidextrous.ability already holding its id.
					slot.Card.AddTemporaryMod(new CardModificationInfo(Ambidextrous.ability));
				}
				yield return base.LearnAbility(0.5f);
				yield break;
			}
		}

		/// <summary>
		/// The card in the targeted slot, on either side, gains 1 attack and 1 health.
		/// </summary>
		public class Statsupspell : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return Statsupspell.ability;
				}
			}

			public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				return slot.Card != null;
			}

			public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				// (1, 1) is +1 attack and +1 health, added as a temporary mod, so it lasts only
				// for the current battle.
				slot.Card.AddTemporaryMod(new CardModificationInfo(1, 1));
				yield return base.LearnAbility(0.5f);
			}
		}

		/// <summary>
		/// The card in the targeted slot gains Stoated, and so turns into a Stoat at the start of the next turn.
		/// </summary>
		public class TurntoStoat : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return TurntoStoat.ability;
				}
			}

			public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				return slot.Card != null;
			}

			public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				// The Stoated sigil transforms its holder at the next upkeep, whoever's upkeep
				// that is.
				slot.Card.AddTemporaryMod(new CardModificationInfo(Stoated.ability));
				yield return base.LearnAbility(0.5f);
			}
		}

		public class Ambidextrous : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToUpkeep(bool playerUpkeep)
			{
				// The sigil responds only on its owner's upkeep. For a player card, OpponentCard
				// is false, so it responds when playerUpkeep is true. For an opponent card it
				// responds when playerUpkeep is false.
				return base.Card.OpponentCard != playerUpkeep;
			}

			public override IEnumerator OnUpkeep(bool playerUpkeep)
			{
				yield return PreSuccessfulTriggerSequence();
				// DrawCardFromDeck is called with null for both arguments and draws one card.
				yield return Singleton<CardDrawPiles>.Instance.DrawCardFromDeck(null, null);
				yield break;
			}
		}

		/// <summary>
		/// At the start of the next turn, on either side, the card turns into a Stoat.
		/// </summary>
		public class Stoated : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return Stoated.ability;
				}
			}

			public override bool RespondsToUpkeep(bool playerUpkeep)
			{
				// Returning true unconditionally means the transform runs at the very first upkeep
				// after the card gains the sigil, on either side.
				return true;
			}

			public override IEnumerator OnUpkeep(bool playerUpkeep)
			{
				yield return base.Card.TransformIntoCard(CardLoader.GetCardByName("Stoat"));
			}
		}

		public class Byteflip : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				return slot.Card != null;
			}

			public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				// Next(13) returns 0 to 12, so each branch below has a 1 in 13 chance. The value 0
				// falls through to the final else, which changes nothing.
				System.Random random = new System.Random();
				int randomnum = random.Next(13);
				GlitchOutAssetEffect.PlayGlitchSound(Vector3.one * 0.2f);
				if (slot.Card != null) {
					if (randomnum == 1)
                    {
						Plugin.Log.LogWarning("Gain 1 HP Triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(0, 1));
                    }
					else if (randomnum == 2)
                    {
						Plugin.Log.LogWarning("Gain 1 damage triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(1, 0));
                    }
					else if (randomnum == 3)
					{
						// The target gains +2 attack and then takes 2 damage from the attacker, so
						// a 2-health target dies.
						Plugin.Log.LogWarning("2 Attack + 2 Damage effect triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(2, 0));
						yield return slot.Card.TakeDamage(2, attacker);
					}
					else if (randomnum == 4)
					{
						Plugin.Log.LogWarning("Take 1 Damage Triggered");
						// The (0, 0) mod adds no stats; the effect of this branch is only the 1
						// damage.
						slot.Card.AddTemporaryMod(new CardModificationInfo(0, 0));
						yield return slot.Card.TakeDamage(1, attacker);
					}
					else if (randomnum == 5)
					{
						// This loops over every slot on the board, both sides, and puts an Urayuli
						// in each empty one, not only in slots near the target.
						foreach (CardSlot cardSlot in Singleton<BoardManager>.Instance.AllSlots)
						{

							if (cardSlot.Card == null)
							{
								Plugin.Log.LogWarning("Urayuli Effect Triggered");
								yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Urayuli"), cardSlot, 0.15f, false);
							}
						}
					}
					else if (randomnum == 6)
					{
						Plugin.Log.LogWarning("Submerge Triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(Ability.Submerge));
					}
					else if (randomnum == 7)
					{
						Plugin.Log.LogWarning("Submerge Triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(Ability.SubmergeSquid));
					}
					else if (randomnum == 8)
					{
						Plugin.Log.LogWarning("Flying Triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(Ability.Flying));
					}
					else if (randomnum == 9)
					{
						Plugin.Log.LogWarning("Spiky Triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(Ability.Tail));
					}
					else if (randomnum == 10)
					{
						Plugin.Log.LogWarning("Mox dependant Triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(Ability.DebuffEnemy));
					}
					else if (randomnum == 11)
					{
						Plugin.Log.LogWarning("Loose 1 Damage triggered");
						slot.Card.AddTemporaryMod(new CardModificationInfo(-1, 0));
					}
					else if (randomnum == 12)
					{
						// Every card on the board takes 1 damage, in AllSlots order. That can
						// include the attacker, since its slot is in AllSlots. The log line is
						// written once per slot, occupied or not.
						foreach (CardSlot cardSlot in Singleton<BoardManager>.Instance.AllSlots)
						{
							Plugin.Log.LogWarning("1 Damage to all triggered");
							if (cardSlot.Card != null)
							{
								yield return cardSlot.Card.TakeDamage(1, attacker);
							}
						}
					}
					else
                    {
						Plugin.Log.LogWarning("HMMM");
						// Reached only when randomnum is 0; the (0, 0) mod leaves the card
						// unchanged.
						slot.Card.AddTemporaryMod(new CardModificationInfo(0, 0));
					}
					// LearnAbility runs for every outcome, but only while the target slot still
					// held a card when the sigil started.
					yield return base.LearnAbility(0.5f);
				}
			}
		}

		public class CelularSigil : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
			{
				return true;
			}

			public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
			{
				// AddBones is given -1, so the owner's bone count drops by one when the card dies,
				// with the card's slot as the effect's location.
				yield return Singleton<ResourcesManager>.Instance.AddBones(-1, base.Card.Slot);
				yield break;
			}
		}

		public class Crypt : AbilityBehaviour
		{
			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToUpkeep(bool playerUpkeep)
			{
				return base.Card.OpponentCard != playerUpkeep;
			}

			public override IEnumerator OnUpkeep(bool playerUpkeep)
			{
				yield return PreSuccessfulTriggerSequence();
				IEnumerable<string> options = new List<string> { "Skeleton", "Zombie" };
				// The int overload of UnityEngine.Random.Range excludes its upper bound, so index
				// is 0 or 1.
				int index = UnityEngine.Random.Range(0, options.Count<string>());

                // A new list with the same two names is indexed here: 0 gives Skeleton and 1 gives
                // Zombie, each with equal chance.
                yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName(new List<string> { "Skeleton", "Zombie" }[index]), 0.25f);
				yield break;
			}

			public static Ability ability;
		}

		public class Diespell : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				if (slot.Card == null)
				{
					return false;
				}
				// Player slots are excluded, so only an occupied opponent slot triggers the 5
				// damage.
				if (slot.IsPlayerSlot)
				{
					return false;
				}
				return true;
			}

			public override IEnumerator OnSlotTargetedForAttack(CardSlot slot, PlayableCard attacker)
			{
				if (slot.Card != null)
				{
					yield return slot.Card.TakeDamage(5, attacker);
				}
				yield return base.LearnAbility(0.5f);
				yield break;
			}
		}

		public class DieThenExplode : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
			{
				return true;
			}

			public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
			{
				Plugin.Log.LogWarning("Exploded");
				// When a card stands opposite, it takes 4 damage, with no attacking card as the
				// source, before the dying card's Die call. An empty opposing slot goes straight
				// to the Die call.
				if (Card.slot.opposingSlot.Card != null)
				{
					yield return Card.Slot.opposingSlot.Card.TakeDamage(4, null);
					yield return new WaitForSeconds(0.25f);
					// Die is called on the card itself with wasSacrifice true, after the 0.25 s
					// pause.
					yield return Card.Die(true, null, true);
					yield break;
				}
				yield return new WaitForSeconds(0.25f);
				yield return Card.Die(true, null, true);
				yield break;
			}
		}

		public class DraugrSummon : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToTurnEnd(bool playerTurnEnd)
			{
				return base.Card != null && base.Card.OpponentCard != playerTurnEnd;
			}

			public override IEnumerator OnTurnEnd(bool playerTurnEnd)
			{
				CardSlot toLeft = Singleton<BoardManager>.Instance.GetAdjacent(base.Card.Slot, true);
				CardSlot toRight = Singleton<BoardManager>.Instance.GetAdjacent(base.Card.Slot, false);
				// Both slots are checked before anything is spawned, so a summon on the left
				// cannot change whether the right is counted free.
				bool toLeftValid = toLeft != null && toLeft.Card == null;
				bool toRightValid = toRight != null && toRight.Card == null;
				// The trigger animation plays even when neither side is free.
				yield return PreSuccessfulTriggerSequence();
				if (toLeftValid)
				{
					yield return new WaitForSeconds(0.1f);
					yield return this.SpawnCardOnSlot(toLeft);
				}
				if (toRightValid)
				{
					yield return new WaitForSeconds(0.1f);
					yield return this.SpawnCardOnSlot(toRight);
				}
				// The ability is learned only when at least one Draugr was actually created.
				if (toLeftValid || toRightValid)
				{
					yield return base.LearnAbility(0f);
				}
				yield break;
			}

			private IEnumerator SpawnCardOnSlot(CardSlot slot)
			{
				yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Draugr"), slot, 0.15f, true);
				yield break;
			}
		}

		/// <summary>
		/// Creates the named card in each free slot beside the card.
		/// </summary>
		private static IEnumerator CreateCardsBeside(PlayableCard card, string name)
		{
			// The left neighbour comes first, then the right. A slot at the board edge is null and
			// is skipped, as is an occupied one.
			foreach (CardSlot slot in new List<CardSlot> { Singleton<BoardManager>.Instance.GetAdjacent(card.Slot, true), Singleton<BoardManager>.Instance.GetAdjacent(card.Slot, false) })
			{
				if (slot != null && slot.Card == null)
				{
					yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName(name), slot, 0.15f, true);
				}
			}
		}

		/// <summary>
		/// The "Revenant Summon" sigil: at the end of its owner's turn a Revenant comes into each free slot
		/// beside the card, as DraugrSummon does with Draugr.
		/// </summary>
		public class QuadrupleStrike : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return QuadrupleStrike.ability;
				}
			}

			public override bool RespondsToTurnEnd(bool playerTurnEnd)
			{
				// This responds only at the end of its owner's turn, by the same comparison
				// Ambidextrous uses for upkeep.
				return base.Card != null && base.Card.OpponentCard != playerTurnEnd;
			}

			public override IEnumerator OnTurnEnd(bool playerTurnEnd)
			{
				yield return CreateCardsBeside(base.Card, "Revenant");
			}
		}

		/// <summary>
		/// When the card lands on the board, a Wall comes into each free slot beside it.
		/// </summary>
		public class WallBuilder : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return WallBuilder.ability;
				}
			}

			public override bool RespondsToResolveOnBoard()
			{
				// This fires each time the card resolves on the board. Slots that are already
				// taken stay as they are.
				return true;
			}

			public override IEnumerator OnResolveOnBoard()
			{
				yield return CreateCardsBeside(base.Card, "wall");
			}
		}

		/// <summary>
		/// When the card lands on the board, it throws a BO0MB0MB! into its opposing slot if that is free.
		/// </summary>
		public class Bombthrower : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return Bombthrower.ability;
				}
			}

			public override bool RespondsToResolveOnBoard()
			{
				return true;
			}

			public override IEnumerator OnResolveOnBoard()
			{
				// An occupied opposing slot is left alone, and nothing is thrown.
				if (base.Card.Slot.opposingSlot.Card == null)
				{
					yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Explosiondropbomb"), base.Card.Slot.opposingSlot, 0.15f, true);
				}
			}
		}

		public class DropBombs : Strafe
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			/// <summary>
			/// Strafe calls this after a successful move; the slot passed in gets a DropBomb only
			/// if it is empty.
			/// </summary>
			public override IEnumerator PostSuccessfulMoveSequence(CardSlot cardSlot)
			{
				if (cardSlot.Card == null)
				{
					yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("DropBomb"), cardSlot, 0.1f, true);
				}
				yield break;
			}
		}

		public partial class ActivatedMove
		{
			/// <summary>
			/// Moves the card one slot in its direction, turning round when that way is missing or taken; when
			/// both are, it stays.
			/// </summary>
			protected IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
			{
				CardSlot destination = movingLeft ? toLeft : toRight;
				// For example, if movingLeft is true and toLeft is null, the direction flips to
				// right. If toRight is free the card moves there; if toRight is also taken it
				// stays put.
				if (destination == null || destination.Card != null)
				{
					// The flip persists even when the card cannot move, so the next call starts
					// out the other way.
					movingLeft = !movingLeft;
					destination = movingLeft ? toLeft : toRight;
				}
				if (destination != null && destination.Card == null)
				{
					Singleton<BoardManager>.Instance.AssignCardToSlot(base.Card, destination);
				}
				yield break;
			}
		}

		/// <summary>
		/// The card gains Flying when it lands, so it strikes the opponent directly. From the end of its owner's
		/// turn to its owner's next upkeep it is up in the sky: face-down under the sky art, so opposing attacks
		/// go to its owner.
		/// </summary>
		public class SoaringSkyes : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return SoaringSkyes.ability;
				}
			}

			public override bool RespondsToResolveOnBoard()
			{
				return true;
			}

			public override IEnumerator OnResolveOnBoard()
			{
				// Flying is added as a temporary mod each time the card resolves on the board.
				base.Card.AddTemporaryMod(new CardModificationInfo(Ability.Flying));
				yield break;
			}

			public override bool RespondsToTurnEnd(bool playerTurnEnd)
			{
				return base.Card.OpponentCard != playerTurnEnd;
			}

			public override IEnumerator OnTurnEnd(bool playerTurnEnd)
			{
				// Face-down under the sky sprite from CreateSoaringSkyes, from the end of its
				// owner's turn until the next upkeep.
				base.Card.SetFaceDown(true, Plugin.texSprite2);
				yield break;
			}

			public override bool RespondsToUpkeep(bool playerUpkeep)
			{
				return base.Card.OpponentCard != playerUpkeep;
			}

			public override IEnumerator OnUpkeep(bool playerUpkeep)
			{
				// The card turns face-up at its owner's upkeep, so it stays visible during its
				// owner's turn and its attacks.
				base.Card.SetFaceDown(false);
				yield break;
			}
		}

		/// <summary>
		/// Soaring Skyes under its own ability id, for the bomb that Dr0pCag3 drops.
		/// </summary>
		public class SkyBombDrop : SoaringSkyes
		{
			/// <summary>
			/// The static field is redeclared with new, so registering SkyBombDrop does not
			/// overwrite SoaringSkyes.ability. Every trigger is inherited.
			/// </summary>
			public static new Ability ability;

			public override Ability Ability
			{
				get
				{
					return SkyBombDrop.ability;
				}
			}
		}

		public partial class EdaxioTorso : AbilityBehaviour
		{
			public static Ability ability;

			public override Ability Ability
			{
				get
				{
					return ability;
				}
			}

			public override bool RespondsToTurnEnd(bool playerTurnEnd)
			{
				// This responds only at the end of its owner's turn, and only while it is attached
				// to a card.
				return base.Card != null && base.Card.OpponentCard != playerTurnEnd;
			}
		}
	}
}
