/*
 * Top-level game modes, mostly paired as a Load step and a Play step per screen, plus a Clear step
 * for video.
 */
namespace BugRace
{
	public enum MasterGameMode
	{
		Load_Title_Screen,
		Play_Title_Screen,
		
		Load_Help_Screen,
		Play_Help_Screen,
		
		Load_Credits_Screen,
		Play_Credits_Screen,
		
		Load_Player_Number_Menu,
		Play_Player_Number_Menu,
		
		Load_Player_Select_Menu,
		Play_Player_Select_Menu,
		
		Load_Main_Game,
		Play_Main_Game,
		
		Load_Win_Game,
		Play_Win_Game,

        Load_Video,
        Play_Video,
        Clear_Video,
	}
}
