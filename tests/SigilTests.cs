/*
 * Tests each sigil in a battle made by the Game base constructor. Place puts a card in a slot
 * without its landing sigils. Play goes through the hand, so landing sigils fire, and any target
 * choice is answered from the slots queued in PlayerChoices. Each test then drives upkeep, combat
 * or turn end, with true for the player's turn and false for the opponent's. Since Run completes
 * each routine at once, the rows, hand, health and resources can be checked right after each step.
 */
using System;
using System.IO;
using System.Linq;
using Act2Expansion;
using APIPlugin;
using DiskCardGame;
using Xunit;

namespace LorsaNix.Tests;

/// <summary>Each sigil in a battle on the stand-in board, triggered where the game triggers it.</summary>
public class SigilTests : Game
{
    /// <summary>
    /// For Colormagus (3 bones, 0 energy) the first try has 2 bones and 0 energy, so it is refused
    /// and nothing changes. The second try has 3 bones, spends them to 0, and puts ColorSpell in
    /// the hand.
    /// </summary>
    [Theory]
    [InlineData("Colormagus", typeof(Plugin.Givediespell), 3, 0, "ColorSpell")]
    [InlineData("antbotqueen", typeof(Plugin.ActivatedAnt), 0, 4, "antbot")]
    public void ActivatedSigilsMakeTheirCardForTheirCostAndAreRefusedOneShort(string name, Type behaviour, int bones, int energy, string made)
    {
        PlayableCard card = Place(name, 0);
        Ability ability = NewAbility.abilities.Single(added => added.abilityBehaviour == behaviour).ability;
        // Math.Max keeps a resource that costs 0 at 0 instead of -1.
        Resources.PlayerBones = Math.Max(0, bones - 1);
        Resources.PlayerEnergy = Math.Max(0, energy - 1);
        Run(card.ActivateAbility(ability));
        Assert.Equal((Math.Max(0, bones - 1), Math.Max(0, energy - 1)), (Resources.PlayerBones, Resources.PlayerEnergy));
        Assert.Empty(HandNames());

        Resources.PlayerBones = bones;
        Resources.PlayerEnergy = energy;
        Run(card.ActivateAbility(ability));
        Assert.Equal((0, 0), (Resources.PlayerBones, Resources.PlayerEnergy));
        Assert.Equal(new[] { made }, HandNames());
    }

    [Fact]
    public void ColorbombDealsFiveToAnOpposingCardAndNothingToThePlayersOwn()
    {
        PlayableCard enemy = Place("TyrantDraugr", 0, opponent: true);
        PlayableCard own = Place("TyrantDraugr", 1);
        // The queued slot answers the spell's target choice. The enemy ends five lower, at 3,
        // while the player's own Draugr keeps 8.
        Play("ColorSpell", 2, Slot(0, opponent: true));
        Play("ColorSpell", 2, Slot(1));
        Assert.Equal((3, 8), (enemy.Health, own.Health));
    }

    [Fact]
    public void TheBoonGivesAmbidextrousWhichDrawsOneMoreCardAtItsOwnersUpkeepOnly()
    {
        PlayableCard card = Place("Hyena", 0);
        Play("AmbidexBoon", 1, Slot(0));
        Assert.True(card.HasAbility(Plugin.Ambidextrous.ability));

        // Only the deck's first card, Stoat, is drawn, and only at the player's upkeep.
        Singleton<CardDrawPiles>.Instance.Deck.AddRange(new[] { CardLoader.GetCardByName("Stoat"), CardLoader.GetCardByName("Zombie") });
        Run(Turns.DoUpkeep(false));
        Assert.Empty(HandNames());
        Run(Turns.DoUpkeep(true));
        Assert.Equal(new[] { "Stoat" }, HandNames());
    }

    [Fact]
    public void ByteFlipGivesItsRolledEffectToTheTarget()
    {
        TextWriter console = Console.Out;
        var rolls = new[] { "Urayuli Effect Triggered", "Flying Triggered", "1 Damage to all triggered" }.ToDictionary(log => log, log => false);
        try
        {
            // Each cast rolls one effect at random. Casting repeats in a new battle, up to 2000
            // times, until all three log messages have been seen.
            for (int cast = 0; cast < 2000 && rolls.ContainsValue(false); cast++)
            {
                Singleton.NewBattle();
                PlayableCard target = Place("TyrantDraugr", 0);
                PlayableCard other = Place("TyrantDraugr", 1, opponent: true);
                var log = new StringWriter();
                // The roll is known only from the console text, so output is captured around the
                // cast and restored straight after.
                Console.SetOut(log);
                Play("ByteFlipSpell", 3, Slot(0));
                Console.SetOut(console);
                // The first known message in the log picks which check applies. If none appears,
                // nothing is checked for that cast.
                string roll = rolls.Keys.FirstOrDefault(log.ToString().Contains);
                if (roll == "Urayuli Effect Triggered")
                    Assert.All(Board.AllSlots.Skip(1).Where(slot => slot.Card != other), slot => Assert.Equal("Urayuli", slot.Card.Info.name));
                if (roll == "Flying Triggered")
                    Assert.True(target.HasAbility(Ability.Flying));
                if (roll == "1 Damage to all triggered")
                    Assert.Equal((7, 7), (target.Health, other.Health));
                if (roll != null)
                    rolls[roll] = true;
            }
        }
        finally
        {
            // Restores the console even when an assertion inside the loop fails.
            Console.SetOut(console);
        }
        Assert.DoesNotContain(false, rolls.Values);
    }

    [Fact]
    public void CellularTakesBackTheBoneOfItsDeath()
    {
        // One damage kills each card. Magetosis's death leaves 0 bones, while Stoat's death leaves
        // 1.
        Run(Place("MagetosisCard", 0).TakeDamage(1, null));
        Assert.Equal(0, Resources.PlayerBones);
        Run(Place("Stoat", 1).TakeDamage(1, null));
        Assert.Equal(1, Resources.PlayerBones);
    }

    [Fact]
    public void CryptDrawsASkeletonOrAZombieAtItsOwnersUpkeep()
    {
        Place("Bone_Crypt", 0);
        // The crypt draws only at its owner's upkeep: one card, Skeleton or Zombie.
        Run(Turns.DoUpkeep(false));
        Assert.Empty(HandNames());
        Run(Turns.DoUpkeep(true));
        Assert.Contains(Assert.Single(HandNames()), new[] { "Skeleton", "Zombie" });
    }

    [Fact]
    public void TheBombDealsFourToTheOpposingCardWhenItDiesAndOtherwiseJustDies()
    {
        PlayableCard enemy = Place("TyrantDraugr", 0, opponent: true);
        // The bomb in slot 0 faces the enemy in opponent slot 0, and its death takes the enemy
        // from 8 to 4.
        Run(Place("Explosiondropbomb", 0).TakeDamage(3, null));
        Assert.Equal(4, enemy.Health);

        // With no opposing card, the second bomb just dies and its slot empties. The 2 bones are
        // one per dead bomb.
        PlayableCard lone = Place("Explosiondropbomb", 1);
        Run(lone.TakeDamage(3, null));
        Assert.True(lone.Dead);
        Assert.Null(Slot(1).Card);
        Assert.Equal(2, Resources.PlayerBones);
    }

    [Theory]
    [InlineData("TyrantDraugr", "Draugr")]
    [InlineData("TyrantRevenant", "Revenant")]
    public void TheTyrantsSummonInEachFreeSlotBesideThemAtTheirOwnersTurnEnd(string tyrant, string summoned)
    {
        Place(tyrant, 1);
        Place("wall", 2);
        // The opponent's turn end does nothing. At the owner's turn end only slot 0 is free beside
        // the tyrant, because slot 2 holds a wall.
        Run(Turns.DoTurnEnd(false));
        Assert.Equal(new[] { null, tyrant, "wall", null }, Row());
        Run(Turns.DoTurnEnd(true));
        Assert.Equal(new[] { summoned, tyrant, "wall", null }, Row());
    }

    [Fact]
    public void DropCageMovesAndLeavesABombWhereItWas()
    {
        Place("DropCage", 0);
        // The cage moves from slot 0 to slot 1 and leaves a DropBomb in slot 0.
        Run(Turns.DoTurnEnd(true));
        Assert.Equal(new[] { "DropBomb", "DropCage", null, null }, Row());
    }

    [Fact]
    public void SoaringSkyesStrikesOverItsOpponentAndIsUpInTheSkyDuringTheOpponentsTurn()
    {
        PlayableCard mage = Play("UniverseMage", 0);
        PlayableCard enemy = Place("TyrantDraugr", 0, opponent: true);
        // On the player's turn the mage deals 1 straight to the opponent over the enemy card,
        // whose health stays 8.
        Run(Turns.DoCombatPhase(true));
        Assert.Equal((1, 8), (Turns.OpponentDamage, enemy.Health));

        // After the owner's turn end the mage lies face down with texSprite2 as its face-down art.
        // The opponent's combat then deals 2 to the player, and the mage's health reads 2.
        Run(Turns.DoTurnEnd(true));
        Assert.True(mage.FaceDown);
        Assert.Same(Plugin.texSprite2, mage.FaceDownArt);
        Run(Turns.DoCombatPhase(false));
        Assert.Equal((2, 2), (Turns.PlayerDamage, mage.Health));
        Run(Turns.DoUpkeep(true));
        Assert.False(mage.FaceDown);

        // The DropBomb left behind in slot 2 carries Flying and turns face down at the next turn
        // end as well.
        Place("DropCage", 2);
        Run(Turns.DoTurnEnd(true));
        PlayableCard bomb = Slot(2).Card;
        Assert.Equal("DropBomb", bomb.Info.name);
        Assert.True(bomb.HasAbility(Ability.Flying));
        Run(Turns.DoTurnEnd(true));
        Assert.True(bomb.FaceDown);
    }

    [Fact]
    public void TheUnitedTyrantPartsBecomeTheEggAndTheSagesInTheirOrderOnly()
    {
        // Head before hands breaks the order, so nothing changes.
        string[] wrongOrder = { "TyrantsHead", "TyrantsHands", "TyrantsTorso", "TyrantsFeet" };
        for (int i = 0; i < 4; i++)
            Place(wrongOrder[i], i);
        Run(Turns.DoTurnEnd(true));
        Assert.Equal(wrongOrder, Row());

        Singleton.NewBattle();
        string[] united = { "TyrantsHands", "TyrantsHead", "TyrantsTorso", "TyrantsFeet" };
        for (int i = 0; i < 4; i++)
            Place(united[i], i);
        // Hands, head, torso and feet in this order become Exadio_Egg in slot 2, and three
        // cultists go to the hand in this order.
        Run(Turns.DoTurnEnd(true));
        Assert.Equal(new[] { null, null, "Exadio_Egg", null }, Row());
        Assert.Equal(new[] { "GreenCultist", "OrangeCultist", "BlueCultist" }, HandNames());
    }

    [Fact]
    public void TheRitualAroundTheEggSummonsEdaxio()
    {
        string[] ritual = { "GreenCultist", "OrangeCultist", "Exadio_Egg", "BlueCultist" };
        for (int i = 0; i < 4; i++)
            Place(ritual[i], i);
        // The Stoat in hand is gone once Edaxio arrives.
        ToHand("Stoat");
        Run(Turns.DoTurnEnd(true));
        Assert.Equal(new[] { null, null, "Edaxio", null }, Row());
        Assert.Empty(HandNames());
    }

    [Fact]
    public void BaitCastOnAFullRowClearsItAndBringsJormungandr()
    {
        for (int i = 0; i < 4; i++)
            Place("Stoat", i);
        // Played onto the occupied slot 0, the bait clears all four Stoats and leaves only the
        // serpent in slot 0.
        Play("Elkbait", 0);
        Assert.Equal(new[] { "Jǫrmungandr", null, null, null }, Row());
    }

    [Fact]
    public void TheDisturbedGraveDrawsAnUndeadCardWhenStruck()
    {
        Place("Gravestone", 0);
        Place("Stoat", 0, opponent: true);
        // Combat on the opponent's turn makes the Stoat strike the grave, which draws exactly one
        // card from this list of undead.
        Run(Turns.DoCombatPhase(false));
        Assert.Contains(Assert.Single(HandNames()),
            new[] { "Skeleton", "Zombie", "FrankNStein", "Family", "DrownedSoul", "Banshee", "Necromancer", "Poltergeist" });
    }

    [Fact]
    public void GraveyardFillsEveryEmptySlotWithASkeleton()
    {
        Place("Stoat", 0);
        Place("Stoat", 1, opponent: true);
        // Every empty slot on both rows gets a Skeleton, and the two Stoats keep their slots.
        Play("ChaosSpell", 1);
        Assert.Equal(new[] { "Stoat", "Skeleton", "Skeleton", "Skeleton" }, Row());
        Assert.Equal(new[] { "Skeleton", "Stoat", "Skeleton", "Skeleton" }, Row(opponent: true));
    }

    [Theory]
    [InlineData("Jǫrmungandr")]
    [InlineData("Edaxio")]
    public void TheSerpentAndEdaxioDiscardTheHandOnLandingAndEveryCardDrawnAfter(string name)
    {
        ToHand("Stoat");
        ToHand("Zombie");
        // The played card leaves the hand before it lands, so the hand holds only Stoat and Zombie
        // when the landing discard empties it.
        PlayableCard played = Play(name, 0);
        Assert.Same(played, Slot(0).Card);
        Assert.Empty(HandNames());

        // Both a card spawned into the hand and one drawn from the deck are discarded while the
        // card is on the board.
        ToHand("Skeleton");
        Singleton<CardDrawPiles>.Instance.Deck.Add(CardLoader.GetCardByName("Stoat"));
        Run(Singleton<CardDrawPiles>.Instance.DrawCardFromDeck());
        Assert.Empty(HandNames());

        // Once it has died, a new Skeleton stays in the hand.
        Run(Slot(0).Card.Die(false));
        ToHand("Skeleton");
        Assert.Equal(new[] { "Skeleton" }, HandNames());
    }

    [Fact]
    public void FromTheDepthsLeavesTailBodyBodyBehindTheSerpent()
    {
        Place("Jǫrmungandr", 0);
        // After three owner turn ends the serpent has moved one slot right each turn to slot 3,
        // leaving tail, body, body behind it.
        for (int turn = 0; turn < 3; turn++)
            Run(Turns.DoTurnEnd(true));
        Assert.Equal(new[] { "JǫrmungandrTail", "JǫrmungandrBody", "JǫrmungandrBody", "Jǫrmungandr" }, Row());
    }

    [Theory]
    [InlineData(1, new string[0], new[] { "MagetosisCard", null, "MagetosisCard", null })]
    [InlineData(0, new string[0], new[] { "MagetosisCard", "MagetosisCard", null, null })]
    [InlineData(1, new[] { "wall", null, "wall" }, new[] { "wall", "MagetosisCard", "wall", null })]
    public void MagetosisSplitsIntoTheFreeSlotsBesideIt(int index, string[] others, string[] after)
    {
        // With both sides free, copies land in slots 0 and 2. At the edge, slot 0 and the free
        // slot 1 hold copies. With both sides walled, a single copy holds slot 1. In every case
        // the original is dead.
        PlayableCard original = Place("MagetosisCard", index);
        for (int i = 0; i < others.Length; i++)
            if (others[i] != null)
                Place(others[i], i);
        Run(Turns.DoTurnEnd(true));
        Assert.True(original.Dead);
        Assert.Equal(after, Row());
    }

    [Fact]
    public void PhoenixTurnsToAshWhenItDies()
    {
        // Ash takes the slot that Phoenix dies in.
        Run(Place("Phoenix", 0).Die(false));
        Assert.Equal(new[] { "Ash", null, null, null }, Row());
    }

    [Fact]
    public void MeteorShowerHitsEveryCardOnBothSides()
    {
        PlayableCard own = Place("TyrantDraugr", 0);
        PlayableCard enemy = Place("TyrantDraugr", 3, opponent: true);
        // Each Draugr, on either side, drops from 8 to 7.
        Play("MeteorSpell", 1);
        Assert.Equal((7, 7), (own.Health, enemy.Health));
    }

    [Theory]
    [InlineData("Revenant", "Draugr", new[] { "Draugr", "TyrantDraugr", "TyrantRevenant", "Revenant" })]
    [InlineData("Draugr", "Revenant", new[] { "Revenant", "TyrantRevenant", "TyrantDraugr", "Draugr" })]
    [InlineData("Stoat", "Draugr", new string[] { null, null, null, null })]
    public void TheShiningPearlDiscardsTheHandAndRaisesTheTyrantsFromTheirPair(string left, string right, string[] after)
    {
        // Revenant left of Draugr makes Draugr, TyrantDraugr, TyrantRevenant and Revenant, and the
        // reverse pair mirrors it. Any other pair leaves the row empty. Every case discards the
        // hand.
        Place(left, 1);
        Place(right, 2);
        ToHand("Stoat");
        Play("Shining_Pearl", 0);
        Assert.Equal(after, Row());
        Assert.Empty(HandNames());
    }

    [Theory]
    [InlineData(new[] { "wall", "waldroid", "waldroid", "wall" }, new[] { "Fortressleftside", "Fortressleftmid", "Fortressrightmid", "Fortressrightside" })]
    [InlineData(new[] { "wall", "waldroid", "wall", "waldroid" }, new string[] { null, null, null, null })]
    public void ThePowerCoreBuildsTheFortressFromItsFormationOnly(string[] row, string[] after)
    {
        // Only wall, waldroid, waldroid, wall becomes the four fortress parts. Any other row is
        // cleared. The hand is discarded either way.
        for (int i = 0; i < 4; i++)
            Place(row[i], i);
        ToHand("Stoat");
        Play("Power_Core", 0);
        Assert.Equal(after, Row());
        Assert.Empty(HandNames());
    }

    [Fact]
    public void TheHyenaHealsToFullForTwoBones()
    {
        PlayableCard hyena = Place("Hyena", 0);
        // From 1 health with 4 bones, the first activation heals to 3 for 2 bones. The second
        // activation, at full health, still spends the last 2.
        Run(hyena.TakeDamage(2, null));
        Resources.PlayerBones = 4;
        Run(hyena.ActivateAbility(Plugin.ActivatedBones.ability));
        Assert.Equal((3, 2), (hyena.Health, Resources.PlayerBones));
        Run(hyena.ActivateAbility(Plugin.ActivatedBones.ability));
        Assert.Equal((3, 0), (hyena.Health, Resources.PlayerBones));
    }

    [Fact]
    public void TheBloodCultistGainsOneAttackForTheCardItSacrifices()
    {
        PlayableCard cultist = Place("Bloodcultist", 0);
        PlayableCard sacrifice = Place("Stoat", 1);
        // The empty slot 2 is taken as an answer without effect, and slot 1's Stoat is then
        // sacrificed. Both queued choices are used up.
        Board.PlayerChoices.Enqueue(Slot(2));
        Board.PlayerChoices.Enqueue(Slot(1));
        Run(cultist.ActivateAbility(Plugin.ActivatedBlood.ability));
        Assert.True(sacrifice.Dead);
        Assert.Null(Slot(1).Card);
        Assert.Equal(1, cultist.Attack);
        Assert.Empty(Board.PlayerChoices);
    }

    [Fact]
    public void TheSnailMovesOneSlotForTwoEnergyAndStaysWhenBothSidesAreTaken()
    {
        PlayableCard snail = Place("Snail", 2);
        Resources.PlayerEnergy = 4;
        // From slot 2 the snail moves to 3, then back to 2 because 3 is the edge. Each move costs
        // 2 of the 4 energy.
        Run(snail.ActivateAbility(Plugin.ActivatedMove.ability));
        Assert.Equal(new[] { null, null, null, "Snail" }, Row());
        Run(snail.ActivateAbility(Plugin.ActivatedMove.ability));
        Assert.Equal(new[] { null, null, "Snail", null }, Row());
        Assert.Equal(0, Resources.PlayerEnergy);

        Place("wall", 1);
        Place("wall", 3);
        Resources.PlayerEnergy = 2;
        // Walled in on both sides, the snail stays put, yet the 2 energy is still spent.
        Run(snail.ActivateAbility(Plugin.ActivatedMove.ability));
        Assert.Equal(new[] { null, "wall", "Snail", "wall" }, Row());
        Assert.Equal(0, Resources.PlayerEnergy);
    }

    [Fact]
    public void TheWallDroidBuildsAWallInEachFreeSlotBesideIt()
    {
        Place("Stoat", 2);
        // A wall appears only in slot 0, because slot 2 is held by a Stoat.
        Play("waldroid", 1);
        Assert.Equal(new[] { "wall", "waldroid", "Stoat", null }, Row());
    }

    [Fact]
    public void MrBombThrowsABombIntoAFreeOpposingSlotOnly()
    {
        Place("Stoat", 1, opponent: true);
        // The first bomber fills the free opposing slot 0. The second faces the Stoat in slot 1,
        // so no bomb lands there. The thrown bomb belongs to the opponent.
        Play("MrBomb", 0);
        Play("MrBomb", 1);
        Assert.Equal(new[] { "Explosiondropbomb", "Stoat", null, null }, Row(opponent: true));
        Assert.True(Slot(0, opponent: true).Card.OpponentCard);
    }

    [Fact]
    public void TheStimSpellRaisesTheTargetsAttackAndHealthByOne()
    {
        PlayableCard enemy = Place("TyrantDraugr", 0, opponent: true);
        // The enemy goes from 2/8 to 3/9, and its maximum health rises with it. Aimed at the
        // player's empty slot 1, the spell leaves that slot empty.
        Play("BuffSpell", 0, Slot(0, opponent: true));
        Play("BuffSpell", 0, Slot(1));
        Assert.Equal((3, 9, 9), (enemy.Attack, enemy.Health, enemy.MaxHealth));
        Assert.Null(Slot(1).Card);
    }

    [Fact]
    public void TransformTurnsTheTargetIntoAStoatAtTheNextUpkeep()
    {
        PlayableCard card = Place("TyrantDraugr", 0, opponent: true);
        // The target keeps its form until the next upkeep, then becomes a Stoat and no longer has
        // the Stoated ability.
        Play("TransformSpell", 0, Slot(0, opponent: true));
        Assert.Equal("TyrantDraugr", card.Info.name);
        Run(Turns.DoUpkeep(true));
        Assert.Equal("Stoat", card.Info.name);
        Assert.False(card.HasAbility(Plugin.Stoated.ability));
    }

    [Fact]
    public void ThePoltergeistsAttackIsTheNumberOfEmptyOpposingSlots()
    {
        // Four empty opposing slots give 4 attack, and a Stoat in one of them drops it to 3. On
        // the opponent's side, the player row has three empty slots, so that Poltergeist has 3.
        PlayableCard poltergeist = Place("Poltergeist", 0);
        Assert.Equal(4, poltergeist.Attack);
        Place("Stoat", 2, opponent: true);
        Assert.Equal(3, poltergeist.Attack);
        Assert.Equal(3, Place("Poltergeist", 3, opponent: true).Attack);
    }
}
