// Scene "Start", the menu, built in code as the art-less stand-in of the game's scene file: the kept
// game context with the car and traffic prefabs, the menu, the share/quit panel, the daily check-in
// and the promo panel, with the menu's background effects.
using UnityEngine;
using UnityEngine.UI;

public static class StartScene
{
    public static void Build()
    {
        GameObject kept = new GameObject("GameContext");
        kept.AddComponent<LoadLevelUnDestroy>();
        GameContext context = kept.AddComponent<GameContext>();
        context.prefabs = Prefabs.Cars();
        context.ais = Prefabs.Traffic();

        Camera main;
        Transform canvas = Kit.Common(out main);

        // Background: the scrolling backdrop, a car weaving along the road and a turntable that a drag spins.
        Kit.Img("bgMenu", canvas).gameObject.AddComponent<Parallax>().speed = 0.05f;
        NewBehaviourScript weave = Kit.Add<NewBehaviourScript>("MenuCar", null);
        weave.transform.position = new Vector3(3f, 0f, 10f);
        weave.RTransform = Kit.Go("RTransform", weave.transform, true, 8f).transform;
        weave.LTransform = Kit.Go("LTransform", weave.transform, true, -8f).transform;
        weave.baizhen = true;
        InputRotate spin = Kit.Add<InputRotate>("dragMenu", canvas);
        spin.rotateObj = Kit.Go("Turntable", null, true, 0f, 0f, 5f).transform;

        MenuViewPresenter menu = Kit.Panel<MenuViewPresenter>("Menu", canvas, true);
        Transform mp = menu.UIGameObject.transform;
        Kit.Fields(menu, mp, "btnPlay", "btnMore", "btnExit");
        menu.go = Kit.Go("Cover", menu.transform, false);
        Kit.Go("Spinner", menu.go.transform).AddComponent<RotationAni>();

        // The check-in panel: seven day cells, each with its claimed tick and its lock.
        Sign sign = Kit.Add<Sign>("Sign", canvas);
        Kit.Fields(sign, sign.transform, "btnSign", "btnClose");
        sign.Geteds = new Image[7];
        sign.Locked = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            Transform cell = Kit.Go("day" + (i + 1), sign.transform, true, -240f + 80f * i).transform;
            Kit.Txt("txtDay" + (i + 1), cell, "DAY " + (i + 1));
            sign.Geteds[i] = Kit.Img("geted" + (i + 1), cell);
            Kit.Txt("txtClaimed" + (i + 1), sign.Geteds[i].transform, "CLAIMED");
            sign.Locked[i] = Kit.Img("locked" + (i + 1), cell);
            Kit.Txt("txtLocked" + (i + 1), sign.Locked[i].transform, "LOCKED");
        }
        Kit.Btn("btnCheckIn", mp, sign.ShowSign);

        PopularizeViewPresenter promo = Kit.Panel<PopularizeViewPresenter>("Popularize", canvas, false);
        Kit.Fields(promo, promo.UIGameObject.transform, "btnClose", "btnGame3", "TGIcon", "TGXc");
        promo.icons = Kit.Sprites("Promo/icon", 3);
        promo.xcs = Kit.Sprites("Promo/xc", 3);
        Kit.Btn("btnPromo", mp, promo.ShowPanel);

        ShareViewPresenter share = Kit.Panel<ShareViewPresenter>("Share", canvas, false);
        Kit.Fields(share, share.UIGameObject.transform, "txtTitle", "btnGame1", "btnGame2", "btnClose", "btnYes", "btnNo");
    }
}
