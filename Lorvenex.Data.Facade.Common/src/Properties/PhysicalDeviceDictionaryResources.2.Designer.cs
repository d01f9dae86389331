namespace Lorvenex.Data.Properties {
    public partial class PhysicalDeviceDictionaryResources {

        public static string DeviceScaleParameter_1193 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1193", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1194 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1194", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1195 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1195", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1196 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1196", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1197 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1197", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1198 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1198", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1199 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1199", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_12 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_12", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1200 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1200", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1201 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1201", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1202 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1202", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1203 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1203", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1204 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1204", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1205 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1205", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1206 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1206", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1207 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1207", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1208 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1208", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1209 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1209", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1210 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1210", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1211 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1211", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1212 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1212", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1213 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1213", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1214 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1214", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1215 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1215", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1216 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1216", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1217 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1217", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1218 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1218", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1219 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1219", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1220 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1220", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1221 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1221", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1222 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1222", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1223 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1223", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1224 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1224", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1225 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1225", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1226 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1226", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1227 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1227", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1228 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1228", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1229 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1229", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1230 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1230", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1231 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1231", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1232 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1232", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1233 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1233", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1234 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1234", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1235 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1235", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1236 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1236", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1237 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1237", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1238 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1238", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1239 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1239", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1240 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1240", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1241 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1241", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1242 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1242", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1244 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1244", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1245 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1245", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1246 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1246", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1247 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1247", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1248 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1248", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1249 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1249", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1250 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1250", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1251 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1251", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1252 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1252", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1253 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1253", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1254 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1254", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1255 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1255", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1256 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1256", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1257 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1257", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1258 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1258", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1259 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1259", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1260 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1260", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1261 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1261", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1262 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1262", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1263 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1263", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1264 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1264", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1265 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1265", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1266 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1266", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1267 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1267", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1268 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1268", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1269 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1269", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1270 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1270", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1271 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1271", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1272 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1272", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1273 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1273", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1274 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1274", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1275 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1275", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1276 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1276", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1277 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1277", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1278 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1278", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1279 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1279", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1280 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1280", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1281 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1281", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1282 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1282", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1283 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1283", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1284 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1284", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1285 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1285", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1286 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1286", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1287 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1287", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1288 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1288", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1289 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1289", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1290 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1290", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1291 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1291", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1292 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1292", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1293 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1293", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1294 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1294", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1295 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1295", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1296 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1296", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1297 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1297", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1298 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1298", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1299 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1299", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_13 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_13", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_130 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_130", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1300 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1300", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1301 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1301", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1302 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1302", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1303 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1303", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1304 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1304", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1305 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1305", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1306 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1306", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1307 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1307", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1308 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1308", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1309 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1309", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_131 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_131", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1310 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1310", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1311 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1311", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1312 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1312", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1313 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1313", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1314 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1314", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1315 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1315", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1316 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1316", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1317 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1317", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1318 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1318", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1319 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1319", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_132 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_132", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1320 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1320", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1321 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1321", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1322 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1322", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1323 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1323", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1324 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1324", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1325 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1325", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1326 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1326", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1327 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1327", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1328 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1328", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1329 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1329", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_133 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_133", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1330 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1330", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1331 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1331", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1332 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1332", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1333 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1333", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1334 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1334", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1335 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1335", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1336 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1336", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1337 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1337", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1338 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1338", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1339 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1339", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_134 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_134", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1340 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1340", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1341 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1341", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1342 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1342", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1343 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1343", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1344 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1344", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1345 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1345", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1346 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1346", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1347 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1347", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1348 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1348", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1349 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1349", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_135 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_135", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1350 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1350", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1351 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1351", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1352 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1352", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1353 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1353", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1354 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1354", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1355 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1355", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1356 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1356", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1357 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1357", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1358 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1358", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1359 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1359", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_136 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_136", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1360 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1360", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1361 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1361", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1362 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1362", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1363 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1363", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1364 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1364", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1365 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1365", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1366 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1366", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1367 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1367", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1368 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1368", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1369 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1369", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1370 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1370", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1371 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1371", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1372 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1372", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1373 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1373", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1374 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1374", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1375 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1375", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1376 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1376", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1377 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1377", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1378 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1378", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1379 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1379", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1380 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1380", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1381 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1381", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1382 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1382", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1383 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1383", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1384 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1384", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1385 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1385", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_1386 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_1386", resourceCulture);
            }
        }
    }
}
