// The hunting maps; each name is a prefab under Resources/MiniGame/Hunting/Map/.
public enum HuntingPanelCategory
{
    HuntingPanel_Type00,
    HuntingPanel_Type01,
    HuntingPanel_Type02,
    HuntingPanel_Type03
}
