/*
 * Atlas identifiers with explicit values 1 to 8, so no member has the value 0 that
 * default(AtlasType) yields.
 */
namespace ET
{
    public enum AtlasType
    {
        wait_tex = 1,
        Main_tex = 2,
        MainAdd_tex = 3,
        Synthesis_Icon_tex=4,
        synthesisTask_Bg_tex=5,
        operationBuilding_Icon_tex=6,
        BuildingAbout_tex=7,
        TaskAbout_tex =8,
    }
}
