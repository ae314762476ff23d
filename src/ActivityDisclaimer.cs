/*
 * Shows a fixed disclaimer as HTML in a WebView, with the top button serving as confirmation. When
 * started with the "splash" extra set to true, confirming opens ActivityInstellingenEdit with the
 * same flag before closing, so the first-run flow goes on to settings. Otherwise confirming just
 * closes the screen.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Graphics;
using System.Text;

namespace MedDossier
{
	[Activity (Label = "ActivityDisclaimer")]			
	public class ActivityDisclaimer : ActivityTemplate
	{
		WebView disclaimer;
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			setActivity(Resource.Layout.Disclaimer, "Disclaimer MedDossier", ButtonType.Opslaan);
			
			disclaimer = FindViewById<WebView>(Resource.Id.Disclaimer);
			
			StringBuilder sb = new StringBuilder();
         	// The markup is built by hand with a transparent body; together with the transparent
         	// WebView below, the layout's own background shows through. Quotes and accented
         	// letters are written as HTML entities.
         	sb.Append("<html><body style='background-color: transparent; text-align: left'>");
			sb.Append("<div style='color: #505050; font-size: 12dp;'>");
			
			sb.Append("Deze applicatie (hierna: &quot;MedDossier&quot;) is een initiatief van Stichting GGZ Welvenia en een samenwerking tussen Stichting GGZ Welvenia, Medisch Centrum Milerix, ziekenhuis Nij Melretec en ambulancedienst Melrobex (hierna te noemen &quot;ontwikkelaars&quot;). <br><br>");
			
			sb.Append("MedDossier wordt beschikbaar gesteld zodat hulpverleners of andere mensen in uw omgeving in geval van nood uw noodzakelijke medische gegevens kunnen raadplegen. U bent zelf verantwoordelijk voor hetgeen u in uw MedDossier opneemt aan gegevens. Wij raden u aan om met uw (huis)arts en/of behandelaar te overleggen over de inhoud van uw MedDossier. <br><br>");
			
			sb.Append("De ontwikkelaars van MedDossier verschaffen MedDossier in de staat waarin deze zich feitelijk bevindt, zonder garantie of waarborg ten aanzien van de deugdelijkheid, geschiktheid voor een bepaald doel of anderszins. MedDossier is voor particulier gebruik bedoeld. <br><br>");

			sb.Append("De ontwikkelaars van MedDossier zijn niet aansprakelijk voor schade die is of dreigt te worden toegebracht en voortvloeit uit of in enig opzicht verband houdt met het gebruik van MedDossier, de onmogelijkheid het MedDossier te kunnen raadplegen of het uitlekken van priv&eacute;gegevens.<br><br>");

			sb.Append("Bij het aanmaken van uw MedDossier dient u een wachtwoord in te voeren. Dit wachtwoord beveiligt het aanmaken van wijzigingen in MedDossier en inzage in het volledige Medisch Dossier. De basisinformatie voor noodsituaties is in alle tijde beschikbaar via uw mobiele apparaat voor hulpverleners of andere mensen in uw omgeving. <br><br>");

			sb.Append("Indien u nog vragen of twijfels heeft kunt u contact opnemen met de afdeling Communicatie van GGZ Welvenia via pr@voorbeeldzorg.example of 012-3456780.");

			
			sb.Append("</div></body></html>");
			
			disclaimer.SetBackgroundColor(Color.Transparent);
			// LoadData reads its data as URL-encoded, so the whole string is percent-encoded
			// first; otherwise characters such as '#' in "#505050" or '%' would cut off or garble
			// the content.
			disclaimer.LoadData(System.Uri.EscapeDataString(sb.ToString()), "text/html", "UTF-8");

			btnTop.Click += new EventHandler(btnTop_Click);
		}
		
		void btnTop_Click (object sender, EventArgs e)
		{
			// Als he splash is geweest: naar de instellingen sturen
			bool splash = Intent.GetBooleanExtra("splash", false);
			
			if (splash)
			{
				Intent i = new Intent();
				i.SetClass(this, typeof(ActivityInstellingenEdit));
				i.PutExtra("splash", true);
				this.StartActivity(i);
			}
			
			// Finish runs in both branches, so the disclaimer leaves the back stack and pressing
			// back in settings does not return here.
			this.Finish();
		}
	}
}
