// Stand-in for the spells plugin, not the plugin itself: the two special abilities that
// make a card a spell. A global spell dies as soon as it resolves, so its die sigils fire; a targeted spell asks
// the player for a slot, fires its own slot-targeted sigils on that slot, then dies.
using System.Collections;
using APIPlugin;
using BepInEx;
using DiskCardGame;
using Infiniscryption.Spells.Sigils;
using UnityEngine;

namespace Infiniscryption.Spells
{
    [BepInPlugin(GUID, "Spells", "1.0.0")]
    [BepInDependency("cyantist.inscryption.api")]
    public class SpellsPlugin : BaseUnityPlugin
    {
        private const string GUID = "zorro.inscryption.infiniscryption.spells";

        private void Awake()
        {
            GlobalSpellAbility.Instance = new NewSpecialAbility(typeof(GlobalSpellAbility), new SpecialAbilityIdentifier(GUID, "Spell (Global)"),
                StatIcon("Spell (Global)", "This card is a spell: it dies as soon as it is played."));
            TargetedSpellAbility.Instance = new NewSpecialAbility(typeof(TargetedSpellAbility), new SpecialAbilityIdentifier(GUID, "Spell (Targeted)"),
                StatIcon("Spell (Targeted)", "This card is a spell: it is played on a slot of your choice, then dies."));
        }

        private static StatIconInfo StatIcon(string rulebookName, string rulebookDescription)
        {
            var info = ScriptableObject.CreateInstance<StatIconInfo>();
            info.rulebookName = rulebookName;
            info.rulebookDescription = rulebookDescription;
            return info;
        }
    }
}

namespace Infiniscryption.Spells.Sigils
{
    public class GlobalSpellAbility : SpecialCardBehaviour
    {
        public static NewSpecialAbility Instance;

        public override bool RespondsToResolveOnBoard() => true;

        public override IEnumerator OnResolveOnBoard()
        {
            yield return Card.Die(false);
        }
    }

    public class TargetedSpellAbility : SpecialCardBehaviour
    {
        public static NewSpecialAbility Instance;

        public override bool RespondsToResolveOnBoard() => true;

        public override IEnumerator OnResolveOnBoard()
        {
            BoardManager board = Singleton<BoardManager>.Instance;
            CardSlot target = null;
            yield return board.ChooseTarget(board.AllSlots, board.AllSlots, slot => target = slot, slot => { }, slot => { }, () => false, CursorType.Target);
            yield return Card.Trigger(receiver => receiver.RespondsToSlotTargetedForAttack(target, Card),
                receiver => receiver.OnSlotTargetedForAttack(target, Card));
            yield return Card.Die(false);
        }
    }
}
