namespace MultiLang
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class MultiLang
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal MultiLang()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Com.MelsaTo.FormsFramework.MultiLang", typeof(MultiLang).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string _100 { get { return ResourceManager.GetString("_100", resourceCulture); } }
        internal static string _101 { get { return ResourceManager.GetString("_101", resourceCulture); } }
        internal static string _102 { get { return ResourceManager.GetString("_102", resourceCulture); } }
        internal static string _103 { get { return ResourceManager.GetString("_103", resourceCulture); } }
        internal static string _104 { get { return ResourceManager.GetString("_104", resourceCulture); } }
        internal static string _105 { get { return ResourceManager.GetString("_105", resourceCulture); } }
        internal static string _106 { get { return ResourceManager.GetString("_106", resourceCulture); } }
        internal static string _108 { get { return ResourceManager.GetString("_108", resourceCulture); } }
        internal static string _109 { get { return ResourceManager.GetString("_109", resourceCulture); } }
        internal static string _110 { get { return ResourceManager.GetString("_110", resourceCulture); } }
        internal static string _112 { get { return ResourceManager.GetString("_112", resourceCulture); } }
        internal static string _113 { get { return ResourceManager.GetString("_113", resourceCulture); } }
        internal static string _114 { get { return ResourceManager.GetString("_114", resourceCulture); } }
        internal static string _115 { get { return ResourceManager.GetString("_115", resourceCulture); } }
        internal static string _116 { get { return ResourceManager.GetString("_116", resourceCulture); } }
        internal static string _117 { get { return ResourceManager.GetString("_117", resourceCulture); } }
        internal static string _118 { get { return ResourceManager.GetString("_118", resourceCulture); } }
        internal static string _119 { get { return ResourceManager.GetString("_119", resourceCulture); } }
        internal static string _12 { get { return ResourceManager.GetString("_12", resourceCulture); } }
        internal static string _120 { get { return ResourceManager.GetString("_120", resourceCulture); } }
        internal static string _121 { get { return ResourceManager.GetString("_121", resourceCulture); } }
        internal static string _122 { get { return ResourceManager.GetString("_122", resourceCulture); } }
        internal static string _123 { get { return ResourceManager.GetString("_123", resourceCulture); } }
        internal static string _124 { get { return ResourceManager.GetString("_124", resourceCulture); } }
        internal static string _125 { get { return ResourceManager.GetString("_125", resourceCulture); } }
        internal static string _126 { get { return ResourceManager.GetString("_126", resourceCulture); } }
        internal static string _127 { get { return ResourceManager.GetString("_127", resourceCulture); } }
        internal static string _128 { get { return ResourceManager.GetString("_128", resourceCulture); } }
        internal static string _129 { get { return ResourceManager.GetString("_129", resourceCulture); } }
        internal static string _13 { get { return ResourceManager.GetString("_13", resourceCulture); } }
        internal static string _130 { get { return ResourceManager.GetString("_130", resourceCulture); } }
        internal static string _131 { get { return ResourceManager.GetString("_131", resourceCulture); } }
        internal static string _132 { get { return ResourceManager.GetString("_132", resourceCulture); } }
        internal static string _133 { get { return ResourceManager.GetString("_133", resourceCulture); } }
        internal static string _134 { get { return ResourceManager.GetString("_134", resourceCulture); } }
        internal static string _135 { get { return ResourceManager.GetString("_135", resourceCulture); } }
        internal static string _136 { get { return ResourceManager.GetString("_136", resourceCulture); } }
        internal static string _139 { get { return ResourceManager.GetString("_139", resourceCulture); } }
        internal static string _14 { get { return ResourceManager.GetString("_14", resourceCulture); } }
        internal static string _140 { get { return ResourceManager.GetString("_140", resourceCulture); } }
        internal static string _141 { get { return ResourceManager.GetString("_141", resourceCulture); } }
        internal static string _142 { get { return ResourceManager.GetString("_142", resourceCulture); } }
        internal static string _143 { get { return ResourceManager.GetString("_143", resourceCulture); } }
        internal static string _144 { get { return ResourceManager.GetString("_144", resourceCulture); } }
        internal static string _145 { get { return ResourceManager.GetString("_145", resourceCulture); } }
        internal static string _146 { get { return ResourceManager.GetString("_146", resourceCulture); } }
        internal static string _147 { get { return ResourceManager.GetString("_147", resourceCulture); } }
        internal static string _148 { get { return ResourceManager.GetString("_148", resourceCulture); } }
        internal static string _15 { get { return ResourceManager.GetString("_15", resourceCulture); } }
        internal static string _150 { get { return ResourceManager.GetString("_150", resourceCulture); } }
        internal static string _151 { get { return ResourceManager.GetString("_151", resourceCulture); } }
        internal static string _152 { get { return ResourceManager.GetString("_152", resourceCulture); } }
        internal static string _153 { get { return ResourceManager.GetString("_153", resourceCulture); } }
        internal static string _154 { get { return ResourceManager.GetString("_154", resourceCulture); } }
        internal static string _156 { get { return ResourceManager.GetString("_156", resourceCulture); } }
        internal static string _157 { get { return ResourceManager.GetString("_157", resourceCulture); } }
        internal static string _158 { get { return ResourceManager.GetString("_158", resourceCulture); } }
        internal static string _159 { get { return ResourceManager.GetString("_159", resourceCulture); } }
        internal static string _16 { get { return ResourceManager.GetString("_16", resourceCulture); } }
        internal static string _160 { get { return ResourceManager.GetString("_160", resourceCulture); } }
        internal static string _161 { get { return ResourceManager.GetString("_161", resourceCulture); } }
        internal static string _162 { get { return ResourceManager.GetString("_162", resourceCulture); } }
        internal static string _163 { get { return ResourceManager.GetString("_163", resourceCulture); } }
        internal static string _164 { get { return ResourceManager.GetString("_164", resourceCulture); } }
        internal static string _165 { get { return ResourceManager.GetString("_165", resourceCulture); } }
        internal static string _166 { get { return ResourceManager.GetString("_166", resourceCulture); } }
        internal static string _167 { get { return ResourceManager.GetString("_167", resourceCulture); } }
        internal static string _168 { get { return ResourceManager.GetString("_168", resourceCulture); } }
        internal static string _169 { get { return ResourceManager.GetString("_169", resourceCulture); } }
        internal static string _17 { get { return ResourceManager.GetString("_17", resourceCulture); } }
        internal static string _170 { get { return ResourceManager.GetString("_170", resourceCulture); } }
        internal static string _171 { get { return ResourceManager.GetString("_171", resourceCulture); } }
        internal static string _172 { get { return ResourceManager.GetString("_172", resourceCulture); } }
        internal static string _173 { get { return ResourceManager.GetString("_173", resourceCulture); } }
        internal static string _174 { get { return ResourceManager.GetString("_174", resourceCulture); } }
        internal static string _176 { get { return ResourceManager.GetString("_176", resourceCulture); } }
        internal static string _177 { get { return ResourceManager.GetString("_177", resourceCulture); } }
        internal static string _178 { get { return ResourceManager.GetString("_178", resourceCulture); } }
        internal static string _179 { get { return ResourceManager.GetString("_179", resourceCulture); } }
        internal static string _18 { get { return ResourceManager.GetString("_18", resourceCulture); } }
        internal static string _180 { get { return ResourceManager.GetString("_180", resourceCulture); } }
        internal static string _181 { get { return ResourceManager.GetString("_181", resourceCulture); } }
        internal static string _182 { get { return ResourceManager.GetString("_182", resourceCulture); } }
        internal static string _183 { get { return ResourceManager.GetString("_183", resourceCulture); } }
        internal static string _184 { get { return ResourceManager.GetString("_184", resourceCulture); } }
        internal static string _185 { get { return ResourceManager.GetString("_185", resourceCulture); } }
        internal static string _186 { get { return ResourceManager.GetString("_186", resourceCulture); } }
        internal static string _19 { get { return ResourceManager.GetString("_19", resourceCulture); } }
        internal static string _191 { get { return ResourceManager.GetString("_191", resourceCulture); } }
        internal static string _192 { get { return ResourceManager.GetString("_192", resourceCulture); } }
        internal static string _193 { get { return ResourceManager.GetString("_193", resourceCulture); } }
        internal static string _194 { get { return ResourceManager.GetString("_194", resourceCulture); } }
        internal static string _195 { get { return ResourceManager.GetString("_195", resourceCulture); } }
        internal static string _196 { get { return ResourceManager.GetString("_196", resourceCulture); } }
        internal static string _197 { get { return ResourceManager.GetString("_197", resourceCulture); } }
        internal static string _198 { get { return ResourceManager.GetString("_198", resourceCulture); } }
        internal static string _199 { get { return ResourceManager.GetString("_199", resourceCulture); } }
        internal static string _20 { get { return ResourceManager.GetString("_20", resourceCulture); } }
        internal static string _200 { get { return ResourceManager.GetString("_200", resourceCulture); } }
        internal static string _201 { get { return ResourceManager.GetString("_201", resourceCulture); } }
        internal static string _202 { get { return ResourceManager.GetString("_202", resourceCulture); } }
        internal static string _203 { get { return ResourceManager.GetString("_203", resourceCulture); } }
        internal static string _204 { get { return ResourceManager.GetString("_204", resourceCulture); } }
        internal static string _205 { get { return ResourceManager.GetString("_205", resourceCulture); } }
        internal static string _206 { get { return ResourceManager.GetString("_206", resourceCulture); } }
        internal static string _207 { get { return ResourceManager.GetString("_207", resourceCulture); } }
        internal static string _208 { get { return ResourceManager.GetString("_208", resourceCulture); } }
        internal static string _209 { get { return ResourceManager.GetString("_209", resourceCulture); } }
        internal static string _21 { get { return ResourceManager.GetString("_21", resourceCulture); } }
        internal static string _210 { get { return ResourceManager.GetString("_210", resourceCulture); } }
        internal static string _211 { get { return ResourceManager.GetString("_211", resourceCulture); } }
        internal static string _212 { get { return ResourceManager.GetString("_212", resourceCulture); } }
        internal static string _213 { get { return ResourceManager.GetString("_213", resourceCulture); } }
        internal static string _214 { get { return ResourceManager.GetString("_214", resourceCulture); } }
        internal static string _215 { get { return ResourceManager.GetString("_215", resourceCulture); } }
        internal static string _216 { get { return ResourceManager.GetString("_216", resourceCulture); } }
        internal static string _217 { get { return ResourceManager.GetString("_217", resourceCulture); } }
        internal static string _218 { get { return ResourceManager.GetString("_218", resourceCulture); } }
        internal static string _219 { get { return ResourceManager.GetString("_219", resourceCulture); } }
        internal static string _22 { get { return ResourceManager.GetString("_22", resourceCulture); } }
        internal static string _220 { get { return ResourceManager.GetString("_220", resourceCulture); } }
        internal static string _221 { get { return ResourceManager.GetString("_221", resourceCulture); } }
        internal static string _222 { get { return ResourceManager.GetString("_222", resourceCulture); } }
        internal static string _223 { get { return ResourceManager.GetString("_223", resourceCulture); } }
        internal static string _224 { get { return ResourceManager.GetString("_224", resourceCulture); } }
        internal static string _225 { get { return ResourceManager.GetString("_225", resourceCulture); } }
        internal static string _226 { get { return ResourceManager.GetString("_226", resourceCulture); } }
        internal static string _227 { get { return ResourceManager.GetString("_227", resourceCulture); } }
        internal static string _228 { get { return ResourceManager.GetString("_228", resourceCulture); } }
        internal static string _229 { get { return ResourceManager.GetString("_229", resourceCulture); } }
        internal static string _23 { get { return ResourceManager.GetString("_23", resourceCulture); } }
        internal static string _230 { get { return ResourceManager.GetString("_230", resourceCulture); } }
        internal static string _231 { get { return ResourceManager.GetString("_231", resourceCulture); } }
        internal static string _232 { get { return ResourceManager.GetString("_232", resourceCulture); } }
        internal static string _233 { get { return ResourceManager.GetString("_233", resourceCulture); } }
        internal static string _234 { get { return ResourceManager.GetString("_234", resourceCulture); } }
        internal static string _235 { get { return ResourceManager.GetString("_235", resourceCulture); } }
        internal static string _236 { get { return ResourceManager.GetString("_236", resourceCulture); } }
        internal static string _237 { get { return ResourceManager.GetString("_237", resourceCulture); } }
        internal static string _238 { get { return ResourceManager.GetString("_238", resourceCulture); } }
        internal static string _239 { get { return ResourceManager.GetString("_239", resourceCulture); } }
        internal static string _24 { get { return ResourceManager.GetString("_24", resourceCulture); } }
        internal static string _240 { get { return ResourceManager.GetString("_240", resourceCulture); } }
        internal static string _241 { get { return ResourceManager.GetString("_241", resourceCulture); } }
        internal static string _242 { get { return ResourceManager.GetString("_242", resourceCulture); } }
        internal static string _243 { get { return ResourceManager.GetString("_243", resourceCulture); } }
        internal static string _244 { get { return ResourceManager.GetString("_244", resourceCulture); } }
        internal static string _245 { get { return ResourceManager.GetString("_245", resourceCulture); } }
        internal static string _246 { get { return ResourceManager.GetString("_246", resourceCulture); } }
        internal static string _247 { get { return ResourceManager.GetString("_247", resourceCulture); } }
        internal static string _248 { get { return ResourceManager.GetString("_248", resourceCulture); } }
        internal static string _249 { get { return ResourceManager.GetString("_249", resourceCulture); } }
        internal static string _25 { get { return ResourceManager.GetString("_25", resourceCulture); } }
        internal static string _250 { get { return ResourceManager.GetString("_250", resourceCulture); } }
        internal static string _251 { get { return ResourceManager.GetString("_251", resourceCulture); } }
        internal static string _252 { get { return ResourceManager.GetString("_252", resourceCulture); } }
        internal static string _253 { get { return ResourceManager.GetString("_253", resourceCulture); } }
        internal static string _254 { get { return ResourceManager.GetString("_254", resourceCulture); } }
        internal static string _255 { get { return ResourceManager.GetString("_255", resourceCulture); } }
        internal static string _256 { get { return ResourceManager.GetString("_256", resourceCulture); } }
        internal static string _257 { get { return ResourceManager.GetString("_257", resourceCulture); } }
        internal static string _26 { get { return ResourceManager.GetString("_26", resourceCulture); } }
        internal static string _27 { get { return ResourceManager.GetString("_27", resourceCulture); } }
        internal static string _28 { get { return ResourceManager.GetString("_28", resourceCulture); } }
        internal static string _29 { get { return ResourceManager.GetString("_29", resourceCulture); } }
        internal static string _30 { get { return ResourceManager.GetString("_30", resourceCulture); } }
        internal static string _31 { get { return ResourceManager.GetString("_31", resourceCulture); } }
        internal static string _33 { get { return ResourceManager.GetString("_33", resourceCulture); } }
        internal static string _34 { get { return ResourceManager.GetString("_34", resourceCulture); } }
        internal static string _35 { get { return ResourceManager.GetString("_35", resourceCulture); } }
        internal static string _36 { get { return ResourceManager.GetString("_36", resourceCulture); } }
        internal static string _37 { get { return ResourceManager.GetString("_37", resourceCulture); } }
        internal static string _38 { get { return ResourceManager.GetString("_38", resourceCulture); } }
        internal static string _39 { get { return ResourceManager.GetString("_39", resourceCulture); } }
        internal static string _40 { get { return ResourceManager.GetString("_40", resourceCulture); } }
        internal static string _41 { get { return ResourceManager.GetString("_41", resourceCulture); } }
        internal static string _42 { get { return ResourceManager.GetString("_42", resourceCulture); } }
        internal static string _43 { get { return ResourceManager.GetString("_43", resourceCulture); } }
        internal static string _44 { get { return ResourceManager.GetString("_44", resourceCulture); } }
        internal static string _45 { get { return ResourceManager.GetString("_45", resourceCulture); } }
        internal static string _46 { get { return ResourceManager.GetString("_46", resourceCulture); } }
        internal static string _47 { get { return ResourceManager.GetString("_47", resourceCulture); } }
        internal static string _51 { get { return ResourceManager.GetString("_51", resourceCulture); } }
        internal static string _52 { get { return ResourceManager.GetString("_52", resourceCulture); } }
        internal static string _53 { get { return ResourceManager.GetString("_53", resourceCulture); } }
        internal static string _54 { get { return ResourceManager.GetString("_54", resourceCulture); } }
        internal static string _55 { get { return ResourceManager.GetString("_55", resourceCulture); } }
        internal static string _60 { get { return ResourceManager.GetString("_60", resourceCulture); } }
        internal static string _61 { get { return ResourceManager.GetString("_61", resourceCulture); } }
        internal static string _62 { get { return ResourceManager.GetString("_62", resourceCulture); } }
        internal static string _63 { get { return ResourceManager.GetString("_63", resourceCulture); } }
        internal static string _64 { get { return ResourceManager.GetString("_64", resourceCulture); } }
        internal static string _65 { get { return ResourceManager.GetString("_65", resourceCulture); } }
        internal static string _66 { get { return ResourceManager.GetString("_66", resourceCulture); } }
        internal static string _67 { get { return ResourceManager.GetString("_67", resourceCulture); } }
        internal static string _69 { get { return ResourceManager.GetString("_69", resourceCulture); } }
        internal static string _71 { get { return ResourceManager.GetString("_71", resourceCulture); } }
        internal static string _72 { get { return ResourceManager.GetString("_72", resourceCulture); } }
        internal static string _73 { get { return ResourceManager.GetString("_73", resourceCulture); } }
        internal static string _74 { get { return ResourceManager.GetString("_74", resourceCulture); } }
        internal static string _77 { get { return ResourceManager.GetString("_77", resourceCulture); } }
        internal static string _78 { get { return ResourceManager.GetString("_78", resourceCulture); } }
        internal static string _79 { get { return ResourceManager.GetString("_79", resourceCulture); } }
        internal static string _8 { get { return ResourceManager.GetString("_8", resourceCulture); } }
        internal static string _80 { get { return ResourceManager.GetString("_80", resourceCulture); } }
        internal static string _81 { get { return ResourceManager.GetString("_81", resourceCulture); } }
        internal static string _82 { get { return ResourceManager.GetString("_82", resourceCulture); } }
        internal static string _83 { get { return ResourceManager.GetString("_83", resourceCulture); } }
        internal static string _84 { get { return ResourceManager.GetString("_84", resourceCulture); } }
        internal static string _85 { get { return ResourceManager.GetString("_85", resourceCulture); } }
        internal static string _88 { get { return ResourceManager.GetString("_88", resourceCulture); } }
        internal static string _89 { get { return ResourceManager.GetString("_89", resourceCulture); } }
        internal static string _9 { get { return ResourceManager.GetString("_9", resourceCulture); } }
        internal static string _90 { get { return ResourceManager.GetString("_90", resourceCulture); } }
        internal static string _91 { get { return ResourceManager.GetString("_91", resourceCulture); } }
        internal static string _92 { get { return ResourceManager.GetString("_92", resourceCulture); } }
        internal static string _93 { get { return ResourceManager.GetString("_93", resourceCulture); } }
        internal static string _94 { get { return ResourceManager.GetString("_94", resourceCulture); } }
        internal static string _95 { get { return ResourceManager.GetString("_95", resourceCulture); } }
        internal static string _96 { get { return ResourceManager.GetString("_96", resourceCulture); } }
        internal static string _97 { get { return ResourceManager.GetString("_97", resourceCulture); } }
        internal static string _98 { get { return ResourceManager.GetString("_98", resourceCulture); } }
        internal static string _99 { get { return ResourceManager.GetString("_99", resourceCulture); } }
    }
}
