/// <summary>
/// tDictFish Type values, as SceneManager.reqHitFish packs them: 1 and 2 are plain hits, 3 the
/// type bomb, 4 the bomb, 5 the phone-credit fish and 6 the full-screen bomb.
/// </summary>
public enum FISH_TYPE
{
    FISH = 1,
    BOSS = 2,
    DOUBLING = 3,
    BOMBFISH = 4,
    MOBILEFISH = 5,
    COVERALLBOMB = 6,
}
