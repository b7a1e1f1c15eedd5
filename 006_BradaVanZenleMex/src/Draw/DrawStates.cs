namespace BradaVan.ZenleMex.Draw
{
    public enum DrawProgressStates { Start, InProgress, Stop }

    public enum DrawItemVisibility { Show, Hide }
}
