using System;
using System.Collections;
using System.IO;
using System.Linq;
using BepInEx.Bootstrap;
using DiskCardGame;
using Xunit;

// The host's state is static, as in the game: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorsaNix.Tests;

/// <summary>The mod started as its loader starts it, on a new battle, and the game's steps driven as the game drives them.</summary>
public abstract class Game
{
    public static readonly string PluginPath = Path.Combine(AppContext.BaseDirectory, "LorsaNix.dll");

    protected Game()
    {
        Chainloader.Start(PluginPath);
        Singleton.NewBattle();
    }

    protected static BoardManager Board => Singleton<BoardManager>.Instance;
    protected static PlayerHand Hand => Singleton<PlayerHand>.Instance;
    protected static ResourcesManager Resources => Singleton<ResourcesManager>.Instance;
    protected static TurnManager Turns => Singleton<TurnManager>.Instance;

    protected static void Run(IEnumerator routine) => CustomCoroutine.Instance.StartCoroutine(routine);

    protected static CardSlot Slot(int index, bool opponent = false) => (opponent ? Board.OpponentSlotsCopy : Board.PlayerSlotsCopy)[index];

    /// <summary>A card put in the slot as the game puts one there without its landing sigils (as the Skeletons of Graveyard).</summary>
    protected static PlayableCard Place(string name, int index, bool opponent = false)
    {
        Run(Board.CreateCardInSlot(CardLoader.GetCardByName(name), Slot(index, opponent), 0f, false));
        return Slot(index, opponent).Card;
    }

    protected static PlayableCard ToHand(string name)
    {
        Run(Singleton<CardSpawner>.Instance.SpawnCardToHand(CardLoader.GetCardByName(name), 0f));
        return Hand.CardsInHand.LastOrDefault();
    }

    /// <summary>The player plays the card from the hand onto that slot, answering any choice with the given slots.</summary>
    protected static PlayableCard Play(string name, int index, params CardSlot[] choices)
    {
        PlayableCard card = ToHand(name);
        Array.ForEach(choices, Board.PlayerChoices.Enqueue);
        Run(Hand.PlayCardOnSlot(card, Slot(index)));
        return card;
    }

    /// <summary>The names of the cards in a row, slots 0 to 3, null where empty.</summary>
    protected static string[] Row(bool opponent = false) =>
        (opponent ? Board.OpponentSlotsCopy : Board.PlayerSlotsCopy).Select(slot => slot.Card?.Info.name).ToArray();

    protected static string[] HandNames() => Hand.CardsInHand.Select(card => card.Info.name).ToArray();
}
