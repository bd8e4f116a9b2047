namespace BusinessLayer.GALMEVIO.API
{
    public partial class Slc
    {
    }
}
