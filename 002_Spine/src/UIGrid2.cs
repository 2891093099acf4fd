public class UIGrid2 : UIGrid
{
}
