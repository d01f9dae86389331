namespace Lorvenex.Data.Properties {
    public partial class PhysicalDeviceDictionaryResources {
        
        public static string DeviceScaleParameter_2147 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2147", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2148 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2148", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2149 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2149", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_215 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_215", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2150 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2150", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2151 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2151", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2152 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2152", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2153 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2153", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2154 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2154", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2155 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2155", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2156 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2156", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2157 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2157", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2158 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2158", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2159 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2159", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_216 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_216", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2160 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2160", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2161 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2161", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2162 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2162", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2163 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2163", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2164 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2164", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2165 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2165", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2166 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2166", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2167 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2167", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2168 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2168", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2169 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2169", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_217 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_217", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2170 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2170", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2171 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2171", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2172 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2172", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2173 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2173", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2174 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2174", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2175 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2175", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2176 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2176", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2177 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2177", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2178 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2178", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2179 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2179", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_218 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_218", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2180 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2180", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2181 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2181", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2182 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2182", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2183 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2183", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2184 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2184", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2185 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2185", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2186 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2186", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2187 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2187", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2188 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2188", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2189 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2189", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2190 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2190", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2191 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2191", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2192 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2192", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2193 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2193", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2194 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2194", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2195 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2195", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2196 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2196", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2197 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2197", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2198 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2198", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2199 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2199", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_22 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_22", resourceCulture);
            }
        }

        public static string DeviceScaleParameter_2200 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2200", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2201 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2201", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2202 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2202", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2203 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2203", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2204 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2204", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2205 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2205", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2206 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2206", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2207 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2207", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2208 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2208", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2209 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2209", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2210 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2210", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2211 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2211", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2212 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2212", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2213 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2213", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2214 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2214", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2215 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2215", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2216 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2216", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2217 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2217", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2218 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2218", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2219 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2219", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2220 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2220", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2221 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2221", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2222 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2222", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2223 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2223", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2224 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2224", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2225 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2225", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2226 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2226", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2227 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2227", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2228 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2228", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2229 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2229", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2230 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2230", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2231 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2231", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2232 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2232", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2233 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2233", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2234 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2234", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2235 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2235", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2236 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2236", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2237 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2237", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2238 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2238", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2239 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2239", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2240 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2240", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2241 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2241", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2242 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2242", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2243 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2243", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2244 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2244", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2245 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2245", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2246 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2246", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2247 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2247", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2248 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2248", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2249 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2249", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2250 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2250", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2251 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2251", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2252 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2252", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2253 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2253", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2254 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2254", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2255 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2255", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2256 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2256", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2257 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2257", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2258 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2258", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2259 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2259", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2260 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2260", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2261 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2261", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2262 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2262", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2263 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2263", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2264 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2264", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2265 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2265", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2266 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2266", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2267 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2267", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2268 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2268", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2269 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2269", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2270 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2270", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2271 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2271", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2272 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2272", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2273 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2273", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2274 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2274", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2275 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2275", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2276 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2276", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2277 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2277", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2278 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2278", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2279 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2279", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2280 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2280", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2281 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2281", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2282 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2282", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2283 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2283", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2284 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2284", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2285 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2285", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2286 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2286", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2287 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2287", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2288 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2288", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2289 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2289", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2290 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2290", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2291 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2291", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2292 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2292", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2293 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2293", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2294 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2294", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2295 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2295", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2296 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2296", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2297 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2297", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2298 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2298", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2299 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2299", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_23 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_23", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2300 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2300", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2301 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2301", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2302 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2302", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2303 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2303", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2304 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2304", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2305 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2305", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2306 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2306", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2307 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2307", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2308 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2308", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2309 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2309", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2310 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2310", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2311 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2311", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2312 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2312", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2313 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2313", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2314 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2314", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2315 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2315", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2316 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2316", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2317 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2317", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2318 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2318", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2319 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2319", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2320 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2320", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2321 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2321", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2322 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2322", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2323 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2323", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2324 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2324", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2325 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2325", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2326 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2326", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2327 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2327", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2328 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2328", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2329 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2329", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2330 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2330", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2331 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2331", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2332 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2332", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2333 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2333", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2334 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2334", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2335 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2335", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2336 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2336", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2337 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2337", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2338 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2338", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2339 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2339", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2340 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2340", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2341 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2341", resourceCulture);
            }
        }
        
        public static string DeviceScaleParameter_2342 {
            get {
                return ResourceManager.GetString("DeviceScaleParameter_2342", resourceCulture);
            }
        }
    }
}
