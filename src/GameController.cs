/*
 * Scene controller reached through the static self. It keeps the graphics quality in PlayerPrefs
 * behind a cached copy, restarts postprocessing and glow objects after a quality change, and
 * switches scenes by build index. It also shows plain and rewarded ads through Unity Ads, and
 * saves or loads the player's resources and tools as PlayerPrefs keys. Rewarded ads carry a
 * callback that adds resources only when the ad finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Assigned in OnEnable, so it holds the last enabled instance; other components read quality
    /// and events through it.
    /// </summary>
    public static GameController self;
    public UnityEvent onPlayerDeath;
    /// <summary>
    /// -1 means the setting has not yet been read from PlayerPrefs.
    /// </summary>
    public int quality_cache = -1;
    public string AdsZone = "video";
    public string RewardedAdsZone = "rewardedVideo";

    public Postprocess pps;
    public Transform[] glowers;

    public int GraphicsQuality {
        get {
            // The first read loads "Settings.Quality" with 1 as default and caches it; the setter
            // writes to PlayerPrefs only when the value changes.
            if (quality_cache != -1) {
                return quality_cache;
            } else {
                return quality_cache = PlayerPrefs.GetInt("Settings.Quality", 1);
            }  
        }
        set {
            if (quality_cache != value) {
                PlayerPrefs.SetInt("Settings.Quality", value);
                quality_cache = value;
            }
        }
    }

    /// <summary>
    /// A negative quality keeps the current setting and only restarts. Each glower is turned off
    /// and on again, so its OnEnable handlers run once more under the new setting.
    /// </summary>
    public void VidRestart(int quality) {
        if (quality >= 0) {
            GraphicsQuality = quality;
        }
        pps.Start();
        foreach(Transform t in glowers) {
            StartCoroutine(reset(t));
        }
    }

    /// <summary>
    /// Maps a slider value to quality in reverse order, e.g. 1 gives 4, 2 gives 3, 3 gives 2, and
    /// 3.1 or more gives 1.
    /// </summary>
    public void SetQuality(float f) {
        if (f < 1.1f) {
            GraphicsQuality = 4;
        } else if (f < 2.1f) {
            GraphicsQuality = 3;
        } else if (f < 3.1f) {
            GraphicsQuality = 2;
        } else {
            GraphicsQuality = 1;
        }
    }

    /// <summary>
    /// Waits two frames between disabling and enabling the object.
    /// </summary>
    IEnumerator reset(Transform t) {
        t.gameObject.SetActive(false);
        yield return null;
        yield return null;
        t.gameObject.SetActive(true);
    }


    void OnEnable() {
        self = this;
    }

    public void Lose() {
        onPlayerDeath.Invoke();
    }

    public void Quit() {
        Application.Quit();
    }

    /// <summary>
    /// Clears every PlayerPrefs key, saved inventory and event flags included; quality_cache keeps
    /// its value until the next set.
    /// </summary>
    public void GameReset() {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Scenes are loaded by build index: 0 here, 1 in GoGame, 2 in GoLoad.
    /// </summary>
    public void GoMenu() {
        SceneManager.LoadScene(0);
    }
    public void Save() {
        SaveGame();
    }
    public void Load() {
        LoadGame();
    }
    public void GoGame() {
        SceneManager.LoadScene(1);
    }
    public void GoLoad() {
        SceneManager.LoadScene(2);
    }

    
    
    /// <summary>
    /// The amount is added only after a finished rewarded ad; no grant happens if the ad is not
    /// ready.
    /// </summary>
    public void ShowRewardedWood() {
        ShowRewardedAd(delegate {
            PlayerInventoryInterface.self[Inventory.GameResource.Type.Wood] += 5;
        });
    }

    public void ShowRewardedStone() {
        ShowRewardedAd(delegate {
            PlayerInventoryInterface.self[Inventory.GameResource.Type.Stone] += 5;
        });
    }

    public void ShowRewardedIron() {
        ShowRewardedAd(delegate {
            PlayerInventoryInterface.self[Inventory.GameResource.Type.Iron] += 1;
        });
    }

    public void ShowRewardedFood() {
        ShowRewardedAd(delegate {
            PlayerInventoryInterface.self[Inventory.Misc.Type.Food] += 2;
        });
    }

    public void ShowRewardedWater() {
        ShowRewardedAd(delegate {
            PlayerInventoryInterface.self[Inventory.Misc.Type.Water] += 2;
        });
    }




    /// <summary>
    /// Random.value lies between 0 and 1, so 0.3 shows an ad on about 30% of calls and 1 on each
    /// call that has an ad ready.
    /// </summary>
    public void ShowAd(float probability) {
        if (Random.value < probability) {
            ShowAd();
        }
    }

    public void ShowAd() {
        if (Advertisement.IsReady(AdsZone)) {
            Advertisement.Show(AdsZone);
        }
    }
    /// <summary>
    /// When the zone is not ready, nothing is shown and the action is dropped without any callback.
    /// </summary>
    public void ShowRewardedAd(UnityAction action) {
        if (Advertisement.IsReady(RewardedAdsZone)) {
            ShowOptions options = new ShowOptions();
            options.resultCallback = delegate (ShowResult result){
                HandleShowResult(result, action);
            };
            Advertisement.Show(RewardedAdsZone, options);
        }
    }
    void HandleShowResult(ShowResult result, UnityAction action) {
        // Only Finished runs the action; Skipped and Failed only log.
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                action.Invoke();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Writes under the same keys LoadGame reads; a key renamed on one side loses that value.
    /// </summary>
    void SaveGame() {
        PlayerPrefs.SetInt("Resource.Wood", PlayerInventoryInterface.self[Inventory.GameResource.Type.Wood]);
        PlayerPrefs.SetInt("Resource.Stone", PlayerInventoryInterface.self[Inventory.GameResource.Type.Stone]);
        PlayerPrefs.SetInt("Resource.Iron", PlayerInventoryInterface.self[Inventory.GameResource.Type.Iron]);
        PlayerPrefs.SetInt("Resource.Hitpoints", PlayerInventoryInterface.self[Inventory.GameResource.Type.Hitpoints]);
        PlayerPrefs.SetInt("Resource.Exhaustion", PlayerInventoryInterface.self[Inventory.GameResource.Type.Exhaustion]);

        PlayerPrefs.SetInt("Resource.Water", PlayerInventoryInterface.self[Inventory.Misc.Type.Water]);
        PlayerPrefs.SetInt("Resource.Food", PlayerInventoryInterface.self[Inventory.Misc.Type.Food]);
        PlayerPrefs.SetInt("Resource.Plank", PlayerInventoryInterface.self[Inventory.Misc.Type.Plank]);
        PlayerPrefs.SetInt("Resource.Arrow", PlayerInventoryInterface.self[Inventory.Misc.Type.Arrow]);

        PlayerInventoryInterface.self.SaveTool(Inventory.Tool.Type.Axe);
        PlayerInventoryInterface.self.SaveTool(Inventory.Tool.Type.Bow);
        PlayerInventoryInterface.self.SaveTool(Inventory.Tool.Type.Hammer);
        PlayerInventoryInterface.self.SaveTool(Inventory.Tool.Type.Sword);
        PlayerInventoryInterface.self.SaveTool(Inventory.Tool.Type.Pickaxe);
    }

    /// <summary>
    /// Missing keys give 0, except Hitpoints and Exhaustion, which start at 100.
    /// </summary>
    void LoadGame() {
        PlayerInventoryInterface.self[Inventory.GameResource.Type.Wood] = PlayerPrefs.GetInt("Resource.Wood", 0);
        PlayerInventoryInterface.self[Inventory.GameResource.Type.Stone] = PlayerPrefs.GetInt("Resource.Stone", 0);
        PlayerInventoryInterface.self[Inventory.GameResource.Type.Iron] = PlayerPrefs.GetInt("Resource.Iron", 0);
        PlayerInventoryInterface.self[Inventory.GameResource.Type.Hitpoints] = PlayerPrefs.GetInt("Resource.Hitpoints", 100);
        PlayerInventoryInterface.self[Inventory.GameResource.Type.Exhaustion] = PlayerPrefs.GetInt("Resource.Exhaustion", 100);

        PlayerInventoryInterface.self[Inventory.Misc.Type.Water] = PlayerPrefs.GetInt("Resource.Water", 0);
        PlayerInventoryInterface.self[Inventory.Misc.Type.Food] = PlayerPrefs.GetInt("Resource.Food", 0);
        PlayerInventoryInterface.self[Inventory.Misc.Type.Plank] = PlayerPrefs.GetInt("Resource.Plank", 0);
        PlayerInventoryInterface.self[Inventory.Misc.Type.Arrow] = PlayerPrefs.GetInt("Resource.Arrow", 0);

        PlayerInventoryInterface.self.LoadTool(Inventory.Tool.Type.Axe);
        PlayerInventoryInterface.self.LoadTool(Inventory.Tool.Type.Bow);
        PlayerInventoryInterface.self.LoadTool(Inventory.Tool.Type.Hammer);
        PlayerInventoryInterface.self.LoadTool(Inventory.Tool.Type.Sword);
        PlayerInventoryInterface.self.LoadTool(Inventory.Tool.Type.Pickaxe);
    }
}
