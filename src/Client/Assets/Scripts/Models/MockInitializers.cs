/*
 * Declares six IMockInitializer implementations whose InitializeMock bodies are empty, so calling
 * any of them changes nothing. They hold no state, so each can be created and called any number of
 * times.
 */
using FennoRo.Models;
using UnityEngine;

public class NoticeUpdateMockInitializer : IMockInitializer
{
    public void InitializeMock()
	{
	}
}

// オファーInitializer＠動作確認用暫定ソース
public class OfferMockInitializer : IMockInitializer
{
    public void InitializeMock()
	{
	}
}

public class ShopMockInitializer : IMockInitializer
{
    public void InitializeMock()
	{
	}
}

public class TakeOverMockInitializer : IMockInitializer
{
    public void InitializeMock()
	{
	}
}

//TitleシーンInitializer＠動作確認用暫定ソース
public class TitleMockInitializer : IMockInitializer
{
    public void InitializeMock()
	{
	}
}

//ワールド選択シーンInitializer＠動作確認用暫定ソース
public class WorldSelectionMockInitializer : IMockInitializer
{
    public void InitializeMock()
	{
	}
}
