/*
 * Bundles references to managers, camera, background, a sprite, the resurrect button and an
 * explosion into one value type without behaviour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Being a struct, assignment copies its fields, so reassigning a field on a copy leaves the
/// original unchanged.
/// </summary>
public struct GameManagerReferences
{
    public MenuManager menu;
    public MoneyManager money;
    public ShopManager shop;
    public GameObject cam;
    public BackgroundDuplication background;

    public Sprite lightBulbSprite;

    public GameObject resurrectButton;

    public Explosion explosion;
}
