/// <summary>
/// FurnitureControl.Modify state, stored as ArrangementFurnitureItemData.status: 1 placed, 0 taken off.
/// </summary>
public enum FurnitureState
{
    Cancel = 0,
    Sure = 1,
}
