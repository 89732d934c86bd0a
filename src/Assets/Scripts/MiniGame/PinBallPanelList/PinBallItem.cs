// Items of the pinball game; each name is also the item's tag.
public enum PinBallItem
{
    ShoppingCart
}
