// The start: the loader's part (LorsaNix.dll from this folder, after the plugins it depends on), then a print of
// every card, sigil and special ability that the mod registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using APIPlugin;
using BepInEx.Bootstrap;
using DiskCardGame;

// Everything below runs after the plugins have started, because it only reads what they
// registered. Local helpers turn the numeric ids stored on each card back into names by searching
// the API's registries. Three loops then print the cards, sigils and special abilities in the
// order they were added.
Chainloader.Start(Path.Combine(AppContext.BaseDirectory, "LorsaNix.dll"));

// An empty list prints as "-", so a card without gems shows "gems -".
string List<T>(IEnumerable<T> items, Func<T, string> name) => items.Any() ? string.Join(", ", items.Select(name)) : "-";
// An id that no added sigil owns, such as the game's own Flying, falls back to the enum's name.
string Sigil(Ability ability) => NewAbility.abilities.Find(added => added.ability == ability)?.info.rulebookName ?? ability.ToString();
string Special(SpecialTriggeredAbility special) =>
    NewSpecialAbility.specialAbilities.Find(added => added.specialTriggerBehaviour == special)?.id.name ?? special.ToString();
// The null check skips special abilities that were registered without a stat icon.
string StatIcon(SpecialStatIcon icon) =>
    NewSpecialAbility.specialAbilities.Find(added => added.statIconInfo?.iconType == icon)?.statIconInfo.rulebookName ?? icon.ToString();

// Reading the game's cards resolves the ice cube and evolution names.
List<CardInfo> cards = CardLoader.AllData.Intersect(NewCard.cards).ToList();
Console.WriteLine($"\n{cards.Count} cards:");
foreach (CardInfo card in cards)
{
    // The ice cube and evolution parts are appended only when the field is set, so a name that did
    // not resolve to a card leaves its part out.
    Console.WriteLine($"{card.name} \"{card.displayedName}\" {card.baseAttack}/{card.baseHealth}"
        + $" | blood {card.bloodCost}, bones {card.bonesCost}, energy {card.energyCost}, gems {List(card.gemsCost, gem => gem.ToString())}"
        + $" | sigils {List(card.abilities, Sigil)} | special {List(card.specialAbilities, Special)} | stat icon {StatIcon(card.specialStatIcon)}"
        + (card.iceCube != null ? $" | ice cube {card.iceCube.name}" : "")
        + (card.evolution != null ? $" | evolves into {card.evolution.name} after {card.turnsToEvolve} turns" : ""));
}

Console.WriteLine($"\n{NewAbility.abilities.Count} sigils:");
foreach (NewAbility added in NewAbility.abilities)
    Console.WriteLine($"{added.info.rulebookName}{(added.info.activated ? " (activated)" : "")} [{added.abilityBehaviour.Name}]: {added.info.rulebookDescription}");

Console.WriteLine($"\n{NewSpecialAbility.specialAbilities.Count} special abilities:");
foreach (NewSpecialAbility added in NewSpecialAbility.specialAbilities)
    Console.WriteLine($"{added.id.name} [{added.abilityBehaviour.Name}], stat icon {added.statIconInfo?.rulebookName ?? "-"}: {added.statIconInfo?.rulebookDescription}");
