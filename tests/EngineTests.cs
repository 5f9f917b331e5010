/*
 * Checks small engine-level pieces in isolation: the Rotate spinner, the water wave scroll, the
 * two-key dictionary, the log viewer and the ResourcesData loader. Each test builds only the
 * objects it needs with Host.Load, or none at all, and steps time by hand.
 */
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;
using Object = UnityEngine.Object;

public class EngineTests : SceneTest
{
    [Fact]
    public void RotateSpinsAHundredDegreesASecondAroundYKeepingXAndZ()
    {
        // Starting at 20 degrees around Y, two half-second steps at 100 degrees a second give 120,
        // while the 10 and 30 around X and Z stay put.
        Host.Load(() => new GameObject("Spinner") { transform = { eulerAngles = new Vector3(10f, 20f, 30f) } }.AddComponent<Rotate>());
        Host.Step(0.5f);
        Host.Step(0.5f);

        Assert.Equal(new Vector3(10f, 120f, 30f), Object.FindObjectOfType<Rotate>().transform.eulerAngles);
    }

    [Fact]
    public void WaterScrollsItsWaveOffsetWrappedIntoZeroToOne()
    {
        var water = new Material();
        water.SetVector("WaveSpeed", new Vector4(5f, 2.5f, 0f, -2.5f));
        water.SetFloat("_WaveScale", 0.1f);
        Host.Load(() =>
        {
            var go = new GameObject("Water");
            go.AddComponent<Renderer>().sharedMaterial = water;
            go.AddComponent<WaterBasic>();
        });
        // The expected offsets are the speed components scaled by one shared factor and wrapped
        // into [0,1): 5 and 0 land on 0, while 2.5 and -2.5 both land on 0.5, so negatives wrap
        // upward.
        Host.Step(40f);

        Vector4 offset = water.GetVector("_WaveOffset");
        Assert.Equal(new[] { 0f, 0.5f, 0f, 0.5f }, new[] { offset.x, offset.y, offset.z, offset.w });
    }

    [Fact]
    public void MultiKeyDictionaryLooksUpByTwoKeysAndAddsOnlyOnARead()
    {
        var dictionary = new MultiKeyDictionary<string, int, string>();
        // Indexing a missing first key creates its inner dictionary, so this assignment needs no
        // prior add.
        dictionary["torpedo"][1] = "armed";

        Assert.Equal("armed", dictionary["torpedo"][1]);
        Assert.True(dictionary.ContainsKey("torpedo", 1));
        // ContainsKey with both keys does not create the first key, but reading dictionary["gun"]
        // does, leaving an empty entry behind.
        Assert.False(dictionary.ContainsKey("gun", 1));
        Assert.False(dictionary.ContainsKey("gun"));
        Assert.Empty(dictionary["gun"]);
        Assert.True(dictionary.ContainsKey("gun"));
    }

    [Fact]
    public void ReporterGuiDrawsWhatTheLogWrote()
    {
        Host.Load(() =>
        {
            var go = new GameObject("Log viewer");
            go.AddComponent<Reporter>();
            go.AddComponent<ReporterGUI>();
        });
        Debug.Log("Torpedo away");
        // The logged line shows up in the viewer after one frame.
        Host.Step(Frame);

        Assert.Contains("Torpedo away", Object.FindObjectOfType<Reporter>().shown);
    }

    [Fact]
    public void ResourcesDataLoadsOnceAndKeepsIt()
    {
        // The cached instance and the asset are cleared first; with nothing to load Instance is
        // null, and that null is not kept, since the next call finds the new asset.
        ResourcesData.instance = null;
        Resources.assets.Remove("Data/ResourcesData");
        try
        {
            Assert.Null(ResourcesData.Instance);

            var first = ScriptableObject.CreateInstance<ResourcesData>();
            Resources.assets["Data/ResourcesData"] = first;
            Assert.Same(first, ResourcesData.Instance);

            // Once loaded, the instance is kept even when the asset entry is replaced.
            Resources.assets["Data/ResourcesData"] = ScriptableObject.CreateInstance<ResourcesData>();
            Assert.Same(first, ResourcesData.Instance);
        }
        finally
        {
            // Clearing the static again keeps this test's instance from carrying over into other
            // tests.
            ResourcesData.instance = null;
        }
    }
}
