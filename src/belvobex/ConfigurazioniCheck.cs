using System;
using Android.Widget;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_OpzioniConfigura
    {
        public partial class OpzioniImpostazioniItemListAdapter
        {
            /// <summary>
            /// A yes/no option ("0|1") was ticked: its value becomes "1" or "0" in the row, in the
            /// configuration and in the role's configuration file, like the options edited in a
            /// dialog. The row's position is the checkbox tag.
            /// </summary>
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                int position = (int)buttonView.Tag;
                Impostazioni impostazione = items[position];
                impostazione.Valore = isChecked ? "1" : "0";

                int index = PublicData.List_Config.FindIndex(fi => fi.CHIAVE == impostazione.Chiave && fi.Vincolo == "0|1");
                if (index == -1)
                    return;
                STDT_Config config = PublicData.List_Config[index];
                config.Valore = impostazione.Valore;
                PublicData.List_Config[index] = config;
                Func_Serializer.ListToXML(ref PublicData.List_Config, PublicData.FilePathXML + context.GetString(Resource.String.FileConfigurazioni).Replace("@codiceruolo", ruolo));
            }
        }
    }

    public partial class fgConfigurazioni
    {
        public partial class ConfigurazioniImpostazioniItemListAdapter
        {
            /// <summary>
            /// A yes/no setting ("0|1") of the group was ticked: its value becomes "1" or "0" in
            /// the row, in the configuration and in the role's configuration file. The row's
            /// position is the checkbox tag.
            /// </summary>
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                int position = (int)buttonView.Tag;
                Impostazioni impostazione = items[position];
                impostazione.Valore = isChecked ? "1" : "0";

                int index = PublicData.List_Config.FindIndex(fi => fi.CHIAVE == impostazione.Chiave && fi.Vincolo == "0|1");
                if (index == -1)
                    return;
                STDT_Config config = PublicData.List_Config[index];
                config.Valore = impostazione.Valore;
                PublicData.List_Config[index] = config;
                Func_Serializer.ListToXML<STDT_Config>(ref PublicData.List_Config, PublicData.FilePathXML + context.GetString(Resource.String.config_serialize_file).Replace("@codiceruolo", ruolo));
            }
        }
    }

    public partial class fgFunzioniDisabilitate
    {
        public partial class FunzioniItemListAdapter
        {
            /// <summary>
            /// A function was ticked (disabled) or unticked for the role; SalvaFunzioniRuolo saves
            /// the rows as they are. The row's position is the checkbox tag.
            /// </summary>
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {
                items[(int)buttonView.Tag].Check = isChecked;
            }
        }
    }
}
