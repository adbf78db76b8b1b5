using System.Globalization;
using System.Reflection;
using Xunit;

public class Idioma_pruebas
{
    /// Forgets the language chosen (Idioma's private statics) and sets the system's culture.
    internal static void Idioma_del_sistema(CultureInfo cultura)
    {
        foreach (string campo in new[] { "idioma", "espanol", "ingles" })
        {
            FieldInfo f = typeof(Idioma).GetField(campo, BindingFlags.NonPublic | BindingFlags.Static);
            f.SetValue(null, campo == "idioma" ? (object)(byte)0 : null);
        }
        CultureInfo.CurrentUICulture = cultura;
    }

    static string Texto(int idioma, int nivel, int id)
    {
        Idioma.Cambio_idioma(idioma);
        return Idioma.get_idioma(nivel).Texto(id);
    }

    [Fact]
    public void Los_textos_siguen_el_idioma_del_sistema_y_el_cambio()
    {
        CultureInfo antes = CultureInfo.CurrentUICulture;
        try
        {
            Idioma_del_sistema(new CultureInfo("es-MX"));
            Assert.Equal("Salir del juego", Idioma.get_idioma(-1).Texto(1));
            Assert.Equal("Comenzar", Idioma.get_idioma(0).Texto(2));

            Idioma_del_sistema(new CultureInfo("en-US"));
            Assert.Equal("Start", Idioma.get_idioma(0).Texto(2));
            // Each switch keeps the level of the screen that asks (0 the menu, -1 a level's interface).
            Assert.Equal("Comenzar", Idioma.Cambio_idioma(1).Texto(2));
            Assert.Equal("Seleccionar niveles", Idioma.get_idioma(-1).Texto(2));
            Assert.Equal("Select Levels", Idioma.Cambio_idioma(2).Texto(2));

            // Spanish has the same ids as English in both tables, and nothing past them.
            for (int nivel = -1; nivel <= 1; nivel++)
                for (int id = -1; id <= 5; id++)
                {
                    string en = Texto(2, nivel, id), es = Texto(1, nivel, id);
                    Assert.Equal(en == "", es == "");
                    if (en != "") Assert.NotEqual(en, es);
                }
        }
        finally
        {
            Idioma_del_sistema(antes);
        }
        Assert.Empty(UnityEngine.Anfitrion.Errores);
    }
}
