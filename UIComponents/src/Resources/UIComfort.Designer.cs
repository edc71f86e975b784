namespace UIComponents.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UIComfort {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIComfort() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UIComponents.Resources.UIComfort", typeof(UIComfort).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della temperatura attuale.
        /// </summary>
        internal static string actual_temp_DP {
            get {
                return ResourceManager.GetString("actual_temp_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura Attuale.
        /// </summary>
        internal static string actual_temp_DPCat {
            get {
                return ResourceManager.GetString("actual_temp_DPCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point come Temperatura: attuale.
        /// </summary>
        internal static string actual_temp_DPDescription {
            get {
                return ResourceManager.GetString("actual_temp_DPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG della temperatura attuale.
        /// </summary>
        internal static string actual_temp_group {
            get {
                return ResourceManager.GetString("actual_temp_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura Attuale.
        /// </summary>
        internal static string actual_temp_groupCat {
            get {
                return ResourceManager.GetString("actual_temp_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Cerca una stringa localizzata simile a Data Point Group dei punti di temperatura.
        ///I valori contenuti da un oggetto UIComfort possono essere concentrati in un’unica porzione di memoria.
        ///Questo consente una completa gestione del gruppo di comunicazione (rappresentazione dei dati, comandi remoti da flash/web/touch, etc.).
        ///Ogni punto nel gruppo viene aggiornato automaticamente in base al punto di inizio, che contiene la temperatura attuale del local [rest del messaggio troncato]&quot;;.
        /// </summary>
        internal static string actual_temp_groupDescription {
            get {
                return ResourceManager.GetString("actual_temp_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della usa cronotermostato.
        /// </summary>
        internal static string chronoTermo {
            get {
                return ResourceManager.GetString("chronoTermo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cronotermostato.
        /// </summary>
        internal static string chronoTermoCat {
            get {
                return ResourceManager.GetString("chronoTermoCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point, per cambiare la modalità di funzionamento da cronotermostato a on/off..
        /// </summary>
        internal static string chronoTermoDescription {
            get {
                return ResourceManager.GetString("chronoTermoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una risorsa di tipo System.Drawing.Bitmap localizzata simile a [fan].
        /// </summary>
        internal static System.Drawing.Bitmap default_img {
            get {
                object obj = ResourceManager.GetObject("default_img", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG del comando del ventilatore (passo-passo, up-down).
        /// </summary>
        internal static string fan_command_group {
            get {
                return ResourceManager.GetString("fan_command_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comando Ventilatore.
        /// </summary>
        internal static string fan_command_groupCat {
            get {
                return ResourceManager.GetString("fan_command_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Cerca una stringa localizzata simile a Data Point Group del comando del ventilatore.
        ///Valori supportati: modalità ventilatore (FB integrato/passo-passo), tipo di feedback del ventilatore (12345/0123) e quindi velocità del ventilatore.
        ///
        ///- FB = Feedback (feedback)
        ///- Stato = Status (valore di stato)
        ///-DP = Data Point (punto di comunicazione).
        /// </summary>
        internal static string fan_command_groupDescription {
            get {
                return ResourceManager.GetString("fan_command_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del tipo di valore dei gradini.
        /// </summary>
        internal static string fan_data_type {
            get {
                return ResourceManager.GetString("fan_data_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipo di fan speed.
        /// </summary>
        internal static string fan_data_typeCat {
            get {
                return ResourceManager.GetString("fan_data_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per il tipo di dati rappresentanti la velocità ventilatore (pulsanti o icone). 0 = 0123, 1= 12345.
        /// </summary>
        internal static string fan_data_typeDescription {
            get {
                return ResourceManager.GetString("fan_data_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP dello stato.
        /// </summary>
        internal static string fan_enabled {
            get {
                return ResourceManager.GetString("fan_enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stato Ventilatore.
        /// </summary>
        internal static string fan_enabledCat {
            get {
                return ResourceManager.GetString("fan_enabledCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per la visualizzazione dello stato acceso/spento del ventilatore..
        /// </summary>
        internal static string fan_enabledDescription {
            get {
                return ResourceManager.GetString("fan_enabledDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG del feedback del ventilatore.
        /// </summary>
        internal static string fan_fb_group {
            get {
                return ResourceManager.GetString("fan_fb_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Feedback Ventilatore.
        /// </summary>
        internal static string fan_fb_groupCat {
            get {
                return ResourceManager.GetString("fan_fb_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group del feedback del ventilatore: cosa usato per il tipo di gradini e la modalità.
        /// </summary>
        internal static string fan_fb_groupDescription {
            get {
                return ResourceManager.GetString("fan_fb_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del livello del ventilatore.
        /// </summary>
        internal static string fan_levels {
            get {
                return ResourceManager.GetString("fan_levels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Livello Ventilatore.
        /// </summary>
        internal static string fan_levelsCat {
            get {
                return ResourceManager.GetString("fan_levelsCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point rappresentante la velocità attuale del ventilatore.
        /// </summary>
        internal static string fan_levelsDescription {
            get {
                return ResourceManager.GetString("fan_levelsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del numero di gradini massimi del ventilatore.
        /// </summary>
        internal static string fan_max_steps {
            get {
                return ResourceManager.GetString("fan_max_steps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Numero Gradini.
        /// </summary>
        internal static string fan_max_stepsCat {
            get {
                return ResourceManager.GetString("fan_max_stepsCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point rappresentante il numero massimo di gradini (passi) per l&apos;attuale modalità. Valori supportatit: 2/3/4/5.
        /// </summary>
        internal static string fan_max_stepsDescription {
            get {
                return ResourceManager.GetString("fan_max_stepsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG della modalità feedback del ventilatore.
        /// </summary>
        internal static string fan_mode_fb_group {
            get {
                return ResourceManager.GetString("fan_mode_fb_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modalità Feedback.
        /// </summary>
        internal static string fan_mode_fb_groupCat {
            get {
                return ResourceManager.GetString("fan_mode_fb_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group del feedback della modalità ventilatore: non comandata-passo passo- integrata-a step ripetuti.
        /// </summary>
        internal static string fan_mode_fb_groupDescription {
            get {
                return ResourceManager.GetString("fan_mode_fb_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della modalità ventilatore.
        /// </summary>
        internal static string fan_mode_group {
            get {
                return ResourceManager.GetString("fan_mode_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modalità Ventilatore.
        /// </summary>
        internal static string fan_mode_groupCat {
            get {
                return ResourceManager.GetString("fan_mode_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group del comando della modalità ventilatore (velocità ventilatore): non comandata-passo passo-integrata-step ripetuti.
        /// </summary>
        internal static string fan_mode_groupDescription {
            get {
                return ResourceManager.GetString("fan_mode_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Per la versione VER in cui non disponibile gateway.
        /// </summary>
        internal static string gateway {
            get {
                return ResourceManager.GetString("gateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a VER_GT.
        /// </summary>
        internal static string gatewayCat {
            get {
                return ResourceManager.GetString("gatewayCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Se il gateway utilizzato, e il flag è abilitato, l&apos;oggetto agirà direttamente sulle informazioni da esso distribuite..
        /// </summary>
        internal static string gatewayDescription {
            get {
                return ResourceManager.GetString("gatewayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG del comando della modalità del regolatore.
        /// </summary>
        internal static string mode_group {
            get {
                return ResourceManager.GetString("mode_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modalità Regolatore.
        /// </summary>
        internal static string mode_groupCat {
            get {
                return ResourceManager.GetString("mode_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group del controller mode command (normal-standby-economy-frost protection..).
        /// </summary>
        internal static string mode_groupDescription {
            get {
                return ResourceManager.GetString("mode_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del valore della modalità per il comfort.
        /// </summary>
        internal static string mode_val_for_comfort {
            get {
                return ResourceManager.GetString("mode_val_for_comfort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del feedback del valore della modalità per il comfort.
        /// </summary>
        internal static string mode_val_for_comfort_fb {
            get {
                return ResourceManager.GetString("mode_val_for_comfort_fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore del Feedback per la modalità - Comfort.
        /// </summary>
        internal static string mode_val_for_comfort_fbCat {
            get {
                return ResourceManager.GetString("mode_val_for_comfort_fbCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point relativo al valore di stato per la modalità Comfort: formalmente identico alla modalità.
        /// </summary>
        internal static string mode_val_for_comfort_fbDescription {
            get {
                return ResourceManager.GetString("mode_val_for_comfort_fbDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore della Modalità - Comfort.
        /// </summary>
        internal static string mode_val_for_comfortCat {
            get {
                return ResourceManager.GetString("mode_val_for_comfortCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per modalità &quot;Comfort&quot; uguale al valore da scrivere sul controllore.
        /// </summary>
        internal static string mode_val_for_comfortDescription {
            get {
                return ResourceManager.GetString("mode_val_for_comfortDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del valore della modalità per la protezione antigelo.
        /// </summary>
        internal static string mode_val_for_frost {
            get {
                return ResourceManager.GetString("mode_val_for_frost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del feedback del valore della modalità per la protezione antigelo.
        /// </summary>
        internal static string mode_val_for_frost_fb {
            get {
                return ResourceManager.GetString("mode_val_for_frost_fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore del Feedback per la modalità - Protezione Antigelo.
        /// </summary>
        internal static string mode_val_for_frost_fbCat {
            get {
                return ResourceManager.GetString("mode_val_for_frost_fbCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point relativo al valore di stato per la modalità Protezione Antigelo: formalmente identico alla modalità.
        /// </summary>
        internal static string mode_val_for_frost_fbDescription {
            get {
                return ResourceManager.GetString("mode_val_for_frost_fbDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore della Modalità - Prot. Antigelo.
        /// </summary>
        internal static string mode_val_for_frostCat {
            get {
                return ResourceManager.GetString("mode_val_for_frostCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per modalità &quot;Protezione Antigelo&quot; uguale al valore da scrivere sul controllore.
        /// </summary>
        internal static string mode_val_for_frostDescription {
            get {
                return ResourceManager.GetString("mode_val_for_frostDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del valore della modalità per la notte.
        /// </summary>
        internal static string mode_val_for_night {
            get {
                return ResourceManager.GetString("mode_val_for_night", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del feedback del valore della modalità per night.
        /// </summary>
        internal static string mode_val_for_night_fb {
            get {
                return ResourceManager.GetString("mode_val_for_night_fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore del Feedback per la modalità - Notte.
        /// </summary>
        internal static string mode_val_for_night_fbCat {
            get {
                return ResourceManager.GetString("mode_val_for_night_fbCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point relativo al valore di stato per la modalità Notte: formalmente identico alla modalità.
        /// </summary>
        internal static string mode_val_for_night_fbDescription {
            get {
                return ResourceManager.GetString("mode_val_for_night_fbDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore della Modalità - Notte.
        /// </summary>
        internal static string mode_val_for_nightCat {
            get {
                return ResourceManager.GetString("mode_val_for_nightCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per modalità &quot;Night&quot; uguale al valore da scrivere sul controllore.
        /// </summary>
        internal static string mode_val_for_nightDescription {
            get {
                return ResourceManager.GetString("mode_val_for_nightDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del valore della modalità per la standby.
        /// </summary>
        internal static string mode_val_for_standby {
            get {
                return ResourceManager.GetString("mode_val_for_standby", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del feedback del valore della modalità per la standby.
        /// </summary>
        internal static string mode_val_for_standby_fb {
            get {
                return ResourceManager.GetString("mode_val_for_standby_fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore del Feedback per la modalità - Standby.
        /// </summary>
        internal static string mode_val_for_standby_fbCat {
            get {
                return ResourceManager.GetString("mode_val_for_standby_fbCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point relativo al valore di stato della modalità Standby: formalmente identico alla modalità.
        /// </summary>
        internal static string mode_val_for_standby_fbDescription {
            get {
                return ResourceManager.GetString("mode_val_for_standby_fbDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Valore della Modalità - Standby.
        /// </summary>
        internal static string mode_val_for_standbyCat {
            get {
                return ResourceManager.GetString("mode_val_for_standbyCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per modalità &quot;Standby&quot; uguale al valore da scrivere sul controllore.
        /// </summary>
        internal static string mode_val_for_standbyDescription {
            get {
                return ResourceManager.GetString("mode_val_for_standbyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Termoregolazione.
        /// </summary>
        internal static string object_default_label {
            get {
                return ResourceManager.GetString("object_default_label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comfort è un oggetto che rappresenta la temperatura misurata, permette la variazione del setpoint e del modo di funzionamento del termoregolatore (protezione, standby, comfort, notte).
        //Il termoregolatore da utilizzare nella applicazione può essere associato in fase di configurazione.
        //Alcuni aspetti dell’oggetto (visuali e non), come visibilità, disponibilità alla comunicazione, possono essere mappati verso valori locali o remoti.
        /// </summary>
        internal static string object_description {
            get {
                return ResourceManager.GetString("object_description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comfort.
        /// </summary>
        internal static string object_name_in_html {
            get {
                return ResourceManager.GetString("object_name_in_html", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della temperatura per il cool.
        /// </summary>
        internal static string out_for_cool_DP {
            get {
                return ResourceManager.GetString("out_for_cool_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura per il Cool.
        /// </summary>
        internal static string out_for_cool_DPCat {
            get {
                return ResourceManager.GetString("out_for_cool_DPCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point rappresentante la temperatura da applicare come valore di regolazione quando il controllore è in modalità cool (freddo). Ricorda: i controllori posso avere valori di regolazione differenti in funzione dello stagionalità..
        /// </summary>
        internal static string out_for_cool_DPDescription {
            get {
                return ResourceManager.GetString("out_for_cool_DPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG della temperatura per il cool.
        /// </summary>
        internal static string out_for_cool_group {
            get {
                return ResourceManager.GetString("out_for_cool_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura per il Cool.
        /// </summary>
        internal static string out_for_cool_groupCat {
            get {
                return ResourceManager.GetString("out_for_cool_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group delle temperature setpoint da applicare quando il controllore è in modalità cool (freddo). Ricorda: i controllori posso avere valori di regolazione differenti in funzione dello stagionalità..
        /// </summary>
        internal static string out_for_cool_groupDescription {
            get {
                return ResourceManager.GetString("out_for_cool_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della temperatura per il heat.
        /// </summary>
        internal static string out_for_heat_DP {
            get {
                return ResourceManager.GetString("out_for_heat_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura per il Heat.
        /// </summary>
        internal static string out_for_heat_DPCat {
            get {
                return ResourceManager.GetString("out_for_heat_DPCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point rappresentante la temperatura da applicare come valore di regolazione quando il controllore è in modalità heat (caldo).  Ricorda: i controllori posso avere valori di regolazione differenti in funzione dello stagionalità..
        /// </summary>
        internal static string out_for_heat_DPDescription {
            get {
                return ResourceManager.GetString("out_for_heat_DPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG della temperatura per il heat.
        /// </summary>
        internal static string out_for_heat_group {
            get {
                return ResourceManager.GetString("out_for_heat_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura per il Heat.
        /// </summary>
        internal static string out_for_heat_groupCat {
            get {
                return ResourceManager.GetString("out_for_heat_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group delle temperature da applicare quando il controllore è in modalità heat (caldo).  Ricorda: i controllori posso avere valori di regolazione differenti in funzione dello stagionalità..
        /// </summary>
        internal static string out_for_heat_groupDescription {
            get {
                return ResourceManager.GetString("out_for_heat_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della temperatura setpoint.
        /// </summary>
        internal static string setpoint_temp_DP {
            get {
                return ResourceManager.GetString("setpoint_temp_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura Setpoint.
        /// </summary>
        internal static string setpoint_temp_DPCat {
            get {
                return ResourceManager.GetString("setpoint_temp_DPCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point rappresentante il valore di setpoint di temperatura.
        /// </summary>
        internal static string setpoint_temp_DPDescription {
            get {
                return ResourceManager.GetString("setpoint_temp_DPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP della temperatura setpoint feedback.
        /// </summary>
        internal static string setpoint_temp_fb_DP {
            get {
                return ResourceManager.GetString("setpoint_temp_fb_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Feedback Temperatura Setpoint.
        /// </summary>
        internal static string setpoint_temp_fb_DPCat {
            get {
                return ResourceManager.GetString("setpoint_temp_fb_DPCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point: feedback del valore di temperatura setpoint.
        /// </summary>
        internal static string setpoint_temp_fb_DPDescription {
            get {
                return ResourceManager.GetString("setpoint_temp_fb_DPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG della temperatura setpoint feedback.
        /// </summary>
        internal static string setpoint_temp_fb_group {
            get {
                return ResourceManager.GetString("setpoint_temp_fb_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Feedback Temperatura Setpoint.
        /// </summary>
        internal static string setpoint_temp_fb_groupCat {
            get {
                return ResourceManager.GetString("setpoint_temp_fb_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group: feedback del valore di temperatura setpoint.
        /// </summary>
        internal static string setpoint_temp_fb_groupDescription {
            get {
                return ResourceManager.GetString("setpoint_temp_fb_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG della temperatura setpoint.
        /// </summary>
        internal static string setpoint_temp_group {
            get {
                return ResourceManager.GetString("setpoint_temp_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Temperatura Setpoint.
        /// </summary>
        internal static string setpoint_temp_groupCat {
            get {
                return ResourceManager.GetString("setpoint_temp_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group della temperatura setpoint, esattamente formato come temperatura attuale (punto di partenza, fine e incremento).
        /// </summary>
        internal static string setpoint_temp_groupDescription {
            get {
                return ResourceManager.GetString("setpoint_temp_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP dello stato generale del termoregolatore.
        /// </summary>
        internal static string status_DP {
            get {
                return ResourceManager.GetString("status_DP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stato.
        /// </summary>
        internal static string status_DPCat {
            get {
                return ResourceManager.GetString("status_DPCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per rappresentare lo stato in un campo di testo.
        /// </summary>
        internal static string status_DPDescription {
            get {
                return ResourceManager.GetString("status_DPDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG dello stato generale del termoregolatore.
        /// </summary>
        internal static string status_group {
            get {
                return ResourceManager.GetString("status_group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Stato.
        /// </summary>
        internal static string status_groupCat {
            get {
                return ResourceManager.GetString("status_groupCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point Group per rappresentare lo stato del controllore in un campo di testo. Permette di impostare la modalità di visualizzazione.
        /// </summary>
        internal static string status_groupDescription {
            get {
                return ResourceManager.GetString("status_groupDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del tipo del valore di stato.
        /// </summary>
        internal static string status_value_type {
            get {
                return ResourceManager.GetString("status_value_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modalità di Stato.
        /// </summary>
        internal static string status_value_typeCat {
            get {
                return ResourceManager.GetString("status_value_typeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per impostare la modalità di visualizzazione dello stato. 0:numerica, 1:descrittiva.
        /// </summary>
        internal static string status_value_typeDescription {
            get {
                return ResourceManager.GetString("status_value_typeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il cronotermostato potrebbe non operare correttamente: programmazione orarie con temperatura fissa..
        /// </summary>
        internal static string sysChrono_incompatible {
            get {
                return ResourceManager.GetString("sysChrono_incompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP (DPT 7.600 16bit. color temperature) del device Tiemme.
        /// </summary>
        internal static string tiemme_dev {
            get {
                return ResourceManager.GetString("tiemme_dev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Val Valore Device Tiemme.
        /// </summary>
        internal static string tiemme_devCat {
            get {
                return ResourceManager.GetString("tiemme_devCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Questo gruppo di comunicazione rappresenta i tre parametri di regolazione del device Tiemme (punti bianchi color temperature).  Il gruppo è formato dai seguenti campi esattamente in questo ordine: primo DP: device Day; secondo DP: device Night; terzo DP: device Standby.
        /// </summary>
        internal static string tiemme_devDescription {
            get {
                return ResourceManager.GetString("tiemme_devDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG (DPT 7.600) del gateway Tiemme.
        /// </summary>
        internal static string tiemme_gw {
            get {
                return ResourceManager.GetString("tiemme_gw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Val Valore Gw Tiemme.
        /// </summary>
        internal static string tiemme_gwCat {
            get {
                return ResourceManager.GetString("tiemme_gwCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Questo gruppo di comunicazione rappresenta i tre parametri di regolazione del gateway Tiemme (punti bianchi color temperature).  Il gruppo è formato dai seguenti campi esattamente in questo ordine: primo DP: gateway Day; secondo DP: gateway Night; terzo DP: gateway Standby.
        ///
        ///Il valore scrito o letto da questo Data Point è soggetto alle azioni di conversione specifiche: compatibilità per 11bit temp-col vecchi firmware; funzione per osservare update su cicli brevi.
        /// </summary>
        internal static string tiemme_gwDescription {
            get {
                return ResourceManager.GetString("tiemme_gwDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP sfondo a immagine.
        /// </summary>
        internal static string use_background {
            get {
                return ResourceManager.GetString("use_background", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sfondo.
        /// </summary>
        internal static string use_backgroundCat {
            get {
                return ResourceManager.GetString("use_backgroundCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per abilitare/disabilitare lo sfondo grafico del widget (se esistente).
        /// </summary>
        internal static string use_backgroundDescription {
            get {
                return ResourceManager.GetString("use_backgroundDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP del flag abilitazione funzione chronotermostato.
        /// </summary>
        internal static string use_chrono {
            get {
                return ResourceManager.GetString("use_chrono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chronotermostato.
        /// </summary>
        internal static string use_chronoCat {
            get {
                return ResourceManager.GetString("use_chronoCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abilitazione allo stile cronotermostato.  Il comportamento interno dell’oggetto può avere una forma simile al cronotermostato. In tale modalità, il sistema U7-U3 (App Plant Modifier) sfrutta le potenzialità del cronotermostato.  Attenzione: permette l’accesso al cronotermostato se il controllore gestisce gli orari propri.  1 = abilitazione. 0=disabilitato.
        /// </summary>
        internal static string use_chronoDescription {
            get {
                return ResourceManager.GetString("use_chronoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP dell&apos;abilitazione della modalità funzonamento esteso.
        /// </summary>
        internal static string use_extended_interface {
            get {
                return ResourceManager.GetString("use_extended_interface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Flag esteso.
        /// </summary>
        internal static string use_extended_interfaceCat {
            get {
                return ResourceManager.GetString("use_extended_interfaceCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Questo Data Point permette una modalità di gestione estesa se il termostato via Ekey o altro.
        ///Nella modalità estesa, l’oggetto non impone l’attuazione diretta dei controlli al controllore..
        /// </summary>
        internal static string use_extended_interfaceDescription {
            get {
                return ResourceManager.GetString("use_extended_interfaceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP dell&apos;abilitazione per il modo modbus.
        /// </summary>
        internal static string use_modbus {
            get {
                return ResourceManager.GetString("use_modbus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Flag uso MODBUS.
        /// </summary>
        internal static string use_modbusCat {
            get {
                return ResourceManager.GetString("use_modbusCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point rappresentante il flag di abilitazione del modo mod-bus.
        /// </summary>
        internal static string use_modbusDescription {
            get {
                return ResourceManager.GetString("use_modbusDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DP per il controllo delle modalità standard.
        /// </summary>
        internal static string use_standard_mode_value {
            get {
                return ResourceManager.GetString("use_standard_mode_value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abilitazione dei canali Stagionali come Standby-Comfort-Night-Protezione dall&apos;Antigelo.
        /// </summary>
        internal static string use_standard_mode_valueCat {
            get {
                return ResourceManager.GetString("use_standard_mode_valueCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Data Point per comunicare lo stato di abilitazione dei canali stagionali standard: Standby-Comfort-Night-Protezione dall&apos;Antigelo.
        ///Attraverso le modalità e le azioni descritte dalla sua etichetta descrittiva è possibile abilitare un sottoinsieme delle funzioni standard del controllore.
        /// </summary>
        internal static string use_standard_mode_valueDescription {
            get {
                return ResourceManager.GetString("use_standard_mode_valueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DPG del gruppo di comunicazione dispositivo Tiemme.
        /// </summary>
        internal static string use_tiemme {
            get {
                return ResourceManager.GetString("use_tiemme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Device Tiemme.
        /// </summary>
        internal static string use_tiemmeCat {
            get {
                return ResourceManager.GetString("use_tiemmeCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Questo gruppo, rappresentante lo stato abilitazione del device, permette l’interfaccia di controllo utente all’oscuramento dello sfondo e relative immagini..
        /// </summary>
        internal static string use_tiemmeDescription {
            get {
                return ResourceManager.GetString("use_tiemmeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Via Mod.
        /// </summary>
        internal static string via_opmode {
            get {
                return ResourceManager.GetString("via_opmode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Via Temp.
        /// </summary>
        internal static string via_temperature {
            get {
                return ResourceManager.GetString("via_temperature", resourceCulture);
            }
        }
    }
}
