/*
 * Exercises the menu in scene 0 through MenuDriver, its state holder m and its pill. Changing the
 * state swaps which page objects are active, and the pill glides, recolours and relabels to match
 * the new page. Clicking the pill loads the level on one page and quits on the other.
 * SceneSwitcher reloads, loads by index, and steps scenes with the equals and minus keys, wrapping
 * at both ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheMenuStateAdvancesPagesAndThePillGlidesToThePageWithItsText()
    {
        Play.Load(0);
        MenuDriver menu = Object.FindObjectOfType<MenuDriver>();
        Assert.Same(Camera.main, Object.FindObjectOfType<Canvas>().worldCamera);
        Assert.Equal("Play", menu.pill.pillText.text);
        // Two AddState(1) calls still end at state 1, so advancing stops at that page.
        menu.m.AddState(1);
        menu.m.AddState(1);
        // Sixty frames give the pill time to finish gliding to (0, -2, 0) and to settle its end
        // point and colour.
        Play.Hold(60);
        Assert.Equal(1, menu.m.state);
        Assert.False(menu.states[0].activeGameObject.activeSelf || menu.states[0].backgroundPosObject.activeSelf);
        Assert.True(menu.states[1].activeGameObject.activeSelf && menu.states[1].backgroundPosObject.activeSelf);
        Assert.Equal("Quit", menu.pill.pillText.text);
        Play.Near(new Vector3(0, -2, 0), menu.pill.pillContainer.localPosition);
        Play.Near(menu.states[1].pill.end, menu.pill.pill.End);
        Assert.Equal(1f, menu.pill.pill.Color.g, 0.01f);
        Play.Near(menu.states[1].activeGameObject.transform.position, Play.Find<Transform>("Highlight").position);
        menu.m.SetState(0);
        Assert.True(menu.states[0].activeGameObject.activeSelf);

        // A MenuDriver added to an object with no states, then cloned and disabled, must not write
        // a NullReferenceException to the captured output.
        var noState = new GameObject("Menu Without State");
        noState.AddComponent<MenuDriver>();
        Object.Instantiate(noState).GetComponent<MenuDriver>().enabled = false;
        Assert.DoesNotContain("NullReferenceException", Play.Output.ToString());
    }

    [Fact]
    public void SubtractStateStepsBackToTheFirstPageAndNoFurther()
    {
        Play.Load(0);
        MenuDriver menu = Object.FindObjectOfType<MenuDriver>();
        menu.m.AddState(1);
        Play.Hold(1);
        menu.m.SubtractState(1);
        Play.Hold(1);
        Assert.True(menu.states[0].activeGameObject.activeSelf);
        Assert.Equal("Play", menu.pill.pillText.text);
        // Subtracting again on the first page keeps the state at 0.
        menu.m.SubtractState(1);
        Assert.Equal(0, menu.m.state);
    }

    [Fact]
    public void ThePlayPillLoadsTheNextSceneAndTheQuitPillExitsTheGame()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // Quitting is detected through Application.quitting, and the handler is removed before the
        // assert so it cannot fire during later tests.
        Application.quitting += onQuit;
        Play.Load(0);
        MenuDriver menu = Object.FindObjectOfType<MenuDriver>();
        menu.m.AddState(1);
        Play.Hold(1);
        // On page 1 the pill reads Quit, so this click must raise quitting.
        menu.pill.OnClick();
        Application.quitting -= onQuit;
        Assert.True(quit);

        menu.m.SetState(0);
        Play.Hold(1);
        menu.pill.OnClick();
        Play.Hold(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ScenesLoadByIndexAndReloadAndEqualsAndMinusStepRoundBothEnds()
    {
        Play.Load(0);
        SceneSwitcher switcher = Object.FindObjectOfType<SceneSwitcher>();
        switcher.Reload();
        Play.Hold(1);
        // Reload destroys the old SceneSwitcher, so Unity's overloaded null check makes it compare
        // as false.
        Assert.False(switcher);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Object.FindObjectOfType<SceneSwitcher>().ChangeScenes(1);
        Play.Hold(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Equals from scene 1 lands on 0, and minus from 0 lands on 1, each crossing an end of the
        // index range.
        Play.Hold(1, "equals");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play.Hold(1, "minus");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
