using UnityEngine;

/// <summary>
/// The caption a text tip shows: its message in white on a tip-grey panel, centred on the tip.
/// </summary>
public class TextMessage : FContainer {
    public static Font MessageFont = FontDatabase.Helvetica22;

    private const float MARGIN = 16f;
    private const float LINE_BREAK_WIDTH = 600f;
    private const float FADE_DURATION = 0.45f;

    public TextMessage(LocalizedString message, Theme theme) {
        UI.Label label = new UI.Label(theme, message, MessageFont, UI.Constants.WHITE, UI.TextJustification.Center, LINE_BREAK_WIDTH, Main.Instance.Scene.MenuDetailPartitionId);
        label.SetAnchor(0.5f, 0.5f);

        FInstancedGeoSprite background = new FInstancedGeoSprite(GeoFactory.Instance.UnitSquare, Main.Instance.Scene.MenuGeoPartitionId, 1, FInstancedGeoShader.Standard);
        background.scaleX = label.textRect.width * 0.5f + MARGIN;
        background.scaleY = label.textRect.height * 0.5f + MARGIN;
        background.color = UI.Constants.TIP_BACKGROUND_GREY.GetColor(theme);

        AddChild(background);
        AddChild(label);
    }

    public void Show() {
        this.FadeIn(FADE_DURATION);
    }
}
