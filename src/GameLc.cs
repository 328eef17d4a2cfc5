/*
 * Holds the shared package name and current game state.
 */
using System;
public class GameLc
{
    public static String packageName = "test";

    public static GameStateLc gameState = GameStateLc.MENU;

    public GameLc()
    {


    }
}
