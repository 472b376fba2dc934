namespace JALRERA.Manager
{
    /// <summary>
    /// Tutorial steps. Each value is the _Scene number of its lines in the Tutorials table, and the
    /// values are consecutive because TutorialManager.Next adds one.
    /// </summary>
    public enum TutorialScene
    {
        Initialize = -1,
        Intro1 = 0,
        Intro2 = 1,
        Cropping1 = 2,
        Cropping2 = 3,
        Watering1 = 4,
        Vegetable1 = 5,
        Vegetable2 = 6,
        Vegetable3 = 7,
        Vegetable4 = 8,
        Vegetable5 = 9,
        VegetableUp1 = 10,
        VegetableUp2 = 11,
        VegetableUp3 = 12,
        ScenarioStart1 = 13,
        ScenarioEnd1 = 14,
        Share1 = 15,
        Share2 = 16,
        Share3 = 17,
        SupportItem1 = 18,
        SupportItem2 = 19,
        SupportItem3 = 20,
        SupportItem4 = 21,
        SupportItem5 = 22,
        CharmUp1 = 23,
        CharmUp2 = 24,
        CharmUp3 = 25,
        CharmUp4 = 26,
        CharmUp5 = 27,
        CharmUp6 = 28,
        Completed = 29,
        NoticeCard = 30,
        SelectEvent = 31,
    }
}
