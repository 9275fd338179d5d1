/*
 * Checks MaterialFactory's per-shader material cache and GameManagerGPGS's rules for reporting to
 * the Play Games platform, reading results from the platform's scores and progress tables.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void MaterialFactory_pools_one_material_per_shader_until_disposed()
    {
        Fresh.Start();
        // Registers the shader by name so the factory can find it; an unregistered name throws
        // ArgumentException.
        Engine.Resource("Hidden/Post FX/Bloom", new Shader());
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // Dispose destroys the pooled materials, so a later Get builds a new one.
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void GameManagerGPGS_reports_only_when_signed_in_and_only_a_higher_best_score()
    {
        Fresh.Start();
        var manager = GameManagerGPGS.Instance;
        var platform = PlayGamesPlatform.Instance;
        PlayerPrefs.SetInt("BestScore", 30);
        // Before Authenticate, neither call reports anything.
        manager.PostToLeaderboard();
        manager.UnlockAchievement("first");
        Assert.Empty(platform.scores);
        Assert.Empty(platform.progress);

        manager.Authenticate();
        manager.PostToLeaderboard();
        Assert.Equal(30, platform.scores["YOUR_LEADERBOARD_ID"]);
        platform.scores.Clear();
        // An unchanged best score of 30 is not posted again; raising it to 31 is.
        manager.PostToLeaderboard();
        Assert.Empty(platform.scores);
        PlayerPrefs.SetInt("BestScore", 31);
        manager.PostToLeaderboard();
        Assert.Equal(31, platform.scores["YOUR_LEADERBOARD_ID"]);

        manager.UnlockAchievement("first");
        Assert.Equal(100, platform.progress["first"]);
        platform.progress.Clear();
        // An achievement already unlocked at 100 is not reported twice.
        manager.UnlockAchievement("first");
        Assert.Empty(platform.progress);
    }
}
