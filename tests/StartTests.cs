using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void PlayStartsARoundWithARowOfOneLifeBricks()
    {
        Play("seed 3", "click Play", "wait 1");
        Assert.Equal("1", Find<UILabel>("Score").text);
        Assert.False(NGUI_Manager._instance.mainMenu.Window.activeSelf);
        Assert.Contains(RowsManager.instance.rows[0].rowObjects, o => o.objectType == RowObject.ObjectType.BRICK && o.brickComponent.life == 1);
        Assert.Contains("Score: 1", Screen);
    }
}
