/*
 * Starts plugins through the loader and checks what each start leaves registered: the plugins
 * started, in order, and the abilities, cards and special abilities they add. The first test loads
 * the plugin assembly by path and checks several of the mod's cards against the registered
 * abilities. The second starts the older plugin by its type and checks its smaller set of
 * registrations, including its own Colormagus.
 */
using System.Linq;
using Act2Expansion;
using APIPlugin;
using BepInEx.Bootstrap;
using DiskCardGame;
using Infiniscryption.Spells.Sigils;
using Xunit;

namespace LorsaNix.Tests;

public class LoadTests
{
    [Fact]
    public void TheLoaderStartsAct2ExpansionAfterItsDependenciesAndSkipsTheOlderPluginUnderTheSameGuid()
    {
        var plugins = Chainloader.Start(Game.PluginPath);

        // Exactly three plugins, with the API first and the mod last, so no other plugin from the
        // assembly appears among them.
        Assert.Equal(new[] { "ContentApiPlugin", "SpellsPlugin", "Plugin" }, plugins.Select(plugin => plugin.GetType().Name));
        Assert.IsType<Plugin>(plugins[2]);
        // These totals count every ability and card registered during this start.
        Assert.Equal(33, NewAbility.abilities.Count);
        Assert.Equal(52, NewCard.cards.Count);
        NewSpecialAbility poltergeist = NewSpecialAbility.specialAbilities.Single(added => added.abilityBehaviour == typeof(PolterGeistBehavior));
        Assert.True(poltergeist.statIconInfo.appliesToAttack);

        CardInfo colormagus = CardLoader.GetCardByName("Colormagus");
        // In the older plugin's test Colormagus is 6/4 with GainGemBlue. Here it is 2/4 with three
        // gems and Givediespell, so this definition is the one registered.
        Assert.Equal((2, 4), (colormagus.baseAttack, colormagus.baseHealth));
        Assert.Equal(new[] { GemType.Green, GemType.Orange, GemType.Blue }, colormagus.gemsCost);
        Assert.Equal(new[] { Plugin.Givediespell.ability }, colormagus.abilities);
        Assert.Equal("GiveDeathSpell", NewAbility.abilities.Single(added => added.ability == Plugin.Givediespell.ability).info.rulebookName);

        // Phoenix and Ash name each other: Phoenix's iceCube is Ash, and Ash evolves back into
        // Phoenix after 2 turns.
        Assert.Equal("Ash", CardLoader.GetCardByName("Phoenix").iceCube.name);
        CardInfo ash = CardLoader.GetCardByName("Ash");
        Assert.Equal(("Phoenix", 2), (ash.evolution.name, ash.turnsToEvolve));

        CardInfo powerCore = CardLoader.GetCardByName("Power_Core");
        Assert.Equal(new[] { GlobalSpellAbility.Instance.specialTriggerBehaviour }, powerCore.specialAbilities);
        Assert.Equal(GlobalSpellAbility.Instance.statIconInfo.iconType, powerCore.specialStatIcon);
        Assert.Equal(poltergeist.statIconInfo.iconType, CardLoader.GetCardByName("Poltergeist").specialStatIcon);
    }

    [Fact]
    public void TheOlderPluginStartedOnItsOwnRegistersItsOwnSigilsAndCards()
    {
        // Starting from a type loads only that plugin, so its counts of 6 abilities and 14 cards
        // stand alone.
        var plugins = Chainloader.Start(typeof(ZalvoNo.Plugin));

        Assert.IsType<ZalvoNo.Plugin>(plugins.Last());
        Assert.Equal(6, NewAbility.abilities.Count);
        Assert.Equal(14, NewCard.cards.Count);
        CardInfo colormagus = CardLoader.GetCardByName("Colormagus");
        Assert.Equal((6, 4), (colormagus.baseAttack, colormagus.baseHealth));
        Assert.Equal(new[] { Ability.GainGemBlue }, colormagus.abilities);
    }
}
