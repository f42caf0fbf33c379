using Xamarin.Forms;

namespace Bradevex
{
    public class InEvidenzaPage : ListArticoliPage
    {
        public InEvidenzaPage()
        {
            CategoriaSlug = "in-evidenza";
            Prepare();
        }
    }

    public class SfidaDelMesePage : ListArticoliPage
    {
        public SfidaDelMesePage()
        {
            CategoriaSlug = "sfida-del-mese";
            Prepare();
        }
    }
}
