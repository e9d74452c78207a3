/*
 * Checks that a TileFilterForm's toggles and its TileFilterData follow each other: assigning data
 * sets the toggles, and changing a toggle changes the data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TileFilterFormTests : PlayTest
{
    [Fact]
    public void TogglesFollowTheDataAndTheDataFollowsTheToggles()
    {
        var form = new GameObject("tileFilterForm").AddComponent<TileFilterForm>();
        scene.Fill(form);
        var before = new TileFilterData();
        before.tileTypes.Add("LavaTile");
        form.tileFilterData = before;
        // After one frame the form has a toggle for each tile type, set from the assigned data.
        scene.Frames(1);

        Assert.Equal(new[] { "Floor1", "OuterWall1", "LavaTile" }, form.tileToggles.Select(t => t.GetComponentInChildren<Text>().text));
        Assert.Equal(new[] { false, false, true }, form.tileToggles.Select(t => t.isOn));

        form.tileToggles[0].isOn = true;
        form.forceClimbToggle.isOn = true;
        // The data lists types in toggle order, not in the order they were turned on, so Floor1
        // comes before LavaTile.
        Assert.Equal(new[] { "Floor1", "LavaTile" }, form.tileFilterData.tileTypes);
        Assert.True(form.tileFilterData.forceClimb);

        var after = new TileFilterData();
        after.tileTypes.Add("OuterWall1");
        form.tileFilterData = after;
        Assert.Equal(new[] { false, true, false }, form.tileToggles.Select(t => t.isOn));
        Assert.False(form.forceClimbToggle.isOn);
    }
}
