/*
 * Exposes the C# asset-bundle manager type to Lua: a registration routine installs instance and
 * static entry points on the Lua side, and each entry point is a callback that reads its arguments
 * from the Lua stack, calls the matching C# member and pushes any result back. Each callback first
 * finds the object translator tied to the Lua state, because that translator owns the mapping
 * between Lua values and C# objects and delegates. Instance callbacks read the target object from
 * stack slot 1 and their arguments from slot 2 onward, while static callbacks read arguments from
 * slot 1. Where the C# member has several overloads, the callback chooses one by the argument
 * count and by checking each slot's type, trying the longest form first. Any C# exception, and any
 * call that matches no branch, becomes a Lua error carrying the message text, so failures surface
 * in Lua rather than crossing the native boundary.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members, so it keeps no state of its own; the Lua state pointer passed
    /// into each callback is the only context, and all per-state data lives in the translator found
    /// from it.
    /// </summary>
    public class EelAssetBundlesAssetMgrWrap 
    {
        /// <summary>
        /// Must run before Lua can reach the manager type; it builds the per-instance method table
        /// first and the class table second, and each Begin call is closed by its matching End call
        /// before the next one starts, so the two phases must not be interleaved.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator is looked up from the Lua state rather than cached, so the
            // registration applies to whichever state is passed in.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Eel.AssetBundles.AssetMgr);
			// Opens the instance-side registration; the 14 passed here matches the 14 method
			// registrations that follow, and the zeros mean no metamethods, property getters or
			// property setters are added for instances.
			Utils.BeginObjectRegister(type, L, translator, 0, 14, 0, 0, -1);
			
			
            // Each name becomes a method callable with colon syntax on a manager object in Lua;
            // the callback receives the object itself in slot 1.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadGlobalConfig", _m_LoadGlobalConfig);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadTableData", _m_LoadTableData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadXLua", _m_LoadXLua);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadLevel", _m_LoadLevel);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadLevelAsync", _m_LoadLevelAsync);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetAssetBundle", _m_GetAssetBundle);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadManifest", _m_LoadManifest);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetDecryptAssetBundleAsync", _m_GetDecryptAssetBundleAsync);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Unload", _m_Unload);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnloadUnusedAssets", _m_UnloadUnusedAssets);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
            // These two names belong to a separate extensions class in C#, but they are registered
            // here beside the real instance methods, so Lua code calls them on a manager object
            // exactly like the others.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadOfGameObject", _m_LoadOfGameObject);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadAsyncOfGameObject", _m_LoadAsyncOfGameObject);
            
            
			// Closes the instance table; the nulls mean no custom index, new-index or other
			// handlers are supplied, so the registered methods are the whole instance surface.
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // Opens the class table and ties construction to the callback below, so calling the
		    // type from Lua runs that callback; static functions registered next sit on the class
		    // table, not on instances.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 10, 0, 0);
			
			
            // Static entry points take no object, so their callbacks read arguments starting at
            // slot 1 and must be called with dot syntax on the class table.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetLocalManifest", _m_GetLocalManifest_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Decryption", _m_Decryption_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Encryption", _m_Encryption_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAssetBundleOutPutPath", _m_GetAssetBundleOutPutPath_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "FormatPath", _m_FormatPath_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAssetBundlePathAccordingToTheEncryption", _m_GetAssetBundlePathAccordingToTheEncryption_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetRealAssetPath", _m_GetRealAssetPath_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetManifestFileName", _m_GetManifestFileName_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ABLog", _m_ABLog_xlua_st_);
            
			
			// Closes the class table; after this the type is fully visible to Lua code running on
			// this state.
			Utils.EndClassRegister(type, L, translator);
        }

        
        /// <summary>
        /// The attribute marks the static method as a native callback so ahead-of-time platforms
        /// can hand it to the Lua runtime; this callback creates a new manager object when Lua
        /// calls the class table.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Only the parameterless constructor is exposed: the call must leave exactly one
                // value on the stack, the table the call was made on, with no further arguments;
                // any extra argument falls through to the error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Eel.AssetBundles.AssetMgr gen_ret = new Eel.AssetBundles.AssetMgr();
                    // The new object is pushed as the single result, and the returned 1 tells Lua
                    // how many results to take from the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // The exception's full text, including its stack trace, is appended so the Lua
                // error shows where the C# failure happened; luaL_error raises the Lua error and
                // its return value only satisfies the method signature.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no constructor form matched, which keeps argument mistakes
            // distinct from exceptions thrown inside the constructor.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr constructor!");
            
        }
        
        /// <summary>
        /// Dispatches to the overload of Init that takes between one and ten callbacks, supplied by
        /// Lua in a fixed order; a Lua call passes a prefix of that list, and the callbacks it
        /// leaves out are not sent to the C# side.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the manager object because Lua calls this with colon syntax;
                // FastGetCSObj fetches it without a type check, so the cast here is where a wrong
                // receiver would fail.
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                // The count includes the receiver in slot 1, so a count of 11 means ten callbacks;
                // for example, a Lua call passing three functions gives a count of 4 and reaches
                // the four-slot branch.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Every slot's type is checked before any conversion, so a value in the wrong
                // place, such as a number in slot 5, rejects this branch; the count differs in
                // each branch, so at most one branch can match.
                if(gen_param_count == 11&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)&& translator.Assignable<System.Action<int, int>>(L, 6)&& translator.Assignable<System.Action<string>>(L, 7)&& translator.Assignable<System.Action<long>>(L, 8)&& translator.Assignable<System.Action<int, int>>(L, 9)&& translator.Assignable<System.Action<float>>(L, 10)&& translator.Assignable<System.Action<string, string, string>>(L, 11)) 
                {
                    // GetDelegate turns the Lua function in each slot into a C# delegate of the
                    // slot's exact type; the order here must match Init's parameter order, because
                    // position alone links each Lua argument to its parameter.
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    System.Action<int, int> _allLoaded_files = translator.GetDelegate<System.Action<int, int>>(L, 6);
                    System.Action<string> _regularModify_progress = translator.GetDelegate<System.Action<string>>(L, 7);
                    System.Action<long> _forceModify_progress = translator.GetDelegate<System.Action<long>>(L, 8);
                    System.Action<int, int> _loadAsset_progress = translator.GetDelegate<System.Action<int, int>>(L, 9);
                    System.Action<float> _loadAsync_progress = translator.GetDelegate<System.Action<float>>(L, 10);
                    System.Action<string, string, string> _updateEnd_completed = translator.GetDelegate<System.Action<string, string, string>>(L, 11);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress, _allLoaded_files, _regularModify_progress, _forceModify_progress, _loadAsset_progress, _loadAsync_progress, _updateEnd_completed );
                    
                    
                    
                    // Init returns nothing, so zero results are pushed back to Lua.
                    return 0;
                }
                // Same as the branch above but without the final three-string callback, so the
                // nine-callback overload of Init is used.
                if(gen_param_count == 10&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)&& translator.Assignable<System.Action<int, int>>(L, 6)&& translator.Assignable<System.Action<string>>(L, 7)&& translator.Assignable<System.Action<long>>(L, 8)&& translator.Assignable<System.Action<int, int>>(L, 9)&& translator.Assignable<System.Action<float>>(L, 10)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    System.Action<int, int> _allLoaded_files = translator.GetDelegate<System.Action<int, int>>(L, 6);
                    System.Action<string> _regularModify_progress = translator.GetDelegate<System.Action<string>>(L, 7);
                    System.Action<long> _forceModify_progress = translator.GetDelegate<System.Action<long>>(L, 8);
                    System.Action<int, int> _loadAsset_progress = translator.GetDelegate<System.Action<int, int>>(L, 9);
                    System.Action<float> _loadAsync_progress = translator.GetDelegate<System.Action<float>>(L, 10);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress, _allLoaded_files, _regularModify_progress, _forceModify_progress, _loadAsset_progress, _loadAsync_progress );
                    
                    
                    
                    return 0;
                }
                // Eight callbacks: the float-progress callback and the final three-string callback
                // are left out.
                if(gen_param_count == 9&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)&& translator.Assignable<System.Action<int, int>>(L, 6)&& translator.Assignable<System.Action<string>>(L, 7)&& translator.Assignable<System.Action<long>>(L, 8)&& translator.Assignable<System.Action<int, int>>(L, 9)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    System.Action<int, int> _allLoaded_files = translator.GetDelegate<System.Action<int, int>>(L, 6);
                    System.Action<string> _regularModify_progress = translator.GetDelegate<System.Action<string>>(L, 7);
                    System.Action<long> _forceModify_progress = translator.GetDelegate<System.Action<long>>(L, 8);
                    System.Action<int, int> _loadAsset_progress = translator.GetDelegate<System.Action<int, int>>(L, 9);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress, _allLoaded_files, _regularModify_progress, _forceModify_progress, _loadAsset_progress );
                    
                    
                    
                    return 0;
                }
                // Seven callbacks; stops after the callback that takes a long value.
                if(gen_param_count == 8&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)&& translator.Assignable<System.Action<int, int>>(L, 6)&& translator.Assignable<System.Action<string>>(L, 7)&& translator.Assignable<System.Action<long>>(L, 8)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    System.Action<int, int> _allLoaded_files = translator.GetDelegate<System.Action<int, int>>(L, 6);
                    System.Action<string> _regularModify_progress = translator.GetDelegate<System.Action<string>>(L, 7);
                    System.Action<long> _forceModify_progress = translator.GetDelegate<System.Action<long>>(L, 8);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress, _allLoaded_files, _regularModify_progress, _forceModify_progress );
                    
                    
                    
                    return 0;
                }
                // Six callbacks; stops after the second string-progress callback.
                if(gen_param_count == 7&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)&& translator.Assignable<System.Action<int, int>>(L, 6)&& translator.Assignable<System.Action<string>>(L, 7)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    System.Action<int, int> _allLoaded_files = translator.GetDelegate<System.Action<int, int>>(L, 6);
                    System.Action<string> _regularModify_progress = translator.GetDelegate<System.Action<string>>(L, 7);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress, _allLoaded_files, _regularModify_progress );
                    
                    
                    
                    return 0;
                }
                // Five callbacks; stops after the callback taking two ints.
                if(gen_param_count == 6&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)&& translator.Assignable<System.Action<int, int>>(L, 6)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    System.Action<int, int> _allLoaded_files = translator.GetDelegate<System.Action<int, int>>(L, 6);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress, _allLoaded_files );
                    
                    
                    
                    return 0;
                }
                // Four callbacks; stops after the first string-progress callback.
                if(gen_param_count == 5&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)&& translator.Assignable<System.Action<string>>(L, 5)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    System.Action<string> _allLoaded_progress = translator.GetDelegate<System.Action<string>>(L, 5);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error, _allLoaded_progress );
                    
                    
                    
                    return 0;
                }
                // Three callbacks: the first completion callback, the second completion callback
                // and the error callback.
                if(gen_param_count == 4&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)&& translator.Assignable<System.Action>(L, 4)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    System.Action _allLoaded_error = translator.GetDelegate<System.Action>(L, 4);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed, _allLoaded_error );
                    
                    
                    
                    return 0;
                }
                // Two callbacks, the first two completion callbacks only.
                if(gen_param_count == 3&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action>(L, 3)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action _allLoaded_completed = translator.GetDelegate<System.Action>(L, 3);
                    gen_to_be_invoked.Init( _preloaded_completed, _allLoaded_completed );
                    
                    
                    
                    return 0;
                }
                // Shortest accepted form, a single completion callback; calling Init from Lua with
                // no callbacks at all gives a count of 1, matches nothing and reaches the error
                // below.
                if(gen_param_count == 2&& translator.Assignable<System.Action>(L, 2)) 
                {
                    System.Action _preloaded_completed = translator.GetDelegate<System.Action>(L, 2);
                    gen_to_be_invoked.Init( _preloaded_completed );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached on a count below 2 or above 11, or when a slot holds a value that cannot
            // become the expected delegate type.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr.Init!");
            
        }
        
        /// <summary>
        /// Takes one completion callback in slot 2 with no count or type check, so any extra
        /// arguments are ignored and a wrong value fails inside GetDelegate, not in a dispatch
        /// check.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadGlobalConfig(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                // Converts the Lua function in slot 2 into a delegate that LoadGlobalConfig
                // receives; it runs the Lua function when the C# side invokes it.
                System.Action _completed = translator.GetDelegate<System.Action>(L, 2);
                
                gen_to_be_invoked.LoadGlobalConfig( _completed );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Accepts one to three callbacks, but unlike Init it always calls the same three-parameter
        /// method and fills the callbacks that are left out with null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadTableData(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Full form: completion callback, string-progress callback, then a callback taking
                // two ints; the count 4 includes the receiver.
                if(gen_param_count == 4&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action<string>>(L, 3)&& translator.Assignable<System.Action<int, int>>(L, 4)) 
                {
                    System.Action _completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action<string> _progress = translator.GetDelegate<System.Action<string>>(L, 3);
                    System.Action<int, int> _loadAsset_progress = translator.GetDelegate<System.Action<int, int>>(L, 4);
                    gen_to_be_invoked.LoadTableData( _completed, _progress, _loadAsset_progress );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<System.Action>(L, 2)&& translator.Assignable<System.Action<string>>(L, 3)) 
                {
                    System.Action _completed = translator.GetDelegate<System.Action>(L, 2);
                    System.Action<string> _progress = translator.GetDelegate<System.Action<string>>(L, 3);
                    // The third callback is passed as an explicit null, so LoadTableData must
                    // accept null for that parameter when Lua passes only two callbacks.
                    gen_to_be_invoked.LoadTableData( _completed, _progress, null );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<System.Action>(L, 2)) 
                {
                    System.Action _completed = translator.GetDelegate<System.Action>(L, 2);
                    // Only the completion callback was given, so both progress parameters receive
                    // null.
                    gen_to_be_invoked.LoadTableData( _completed, null, null );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached on a count outside 2 to 4 or when a slot is not convertible to its delegate
            // type.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr.LoadTableData!");
            
        }
        
        /// <summary>
        /// Loads content by name and returns it to Lua as a string of raw bytes; there is no count
        /// or type check on the name argument.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadXLua(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                // Reads the name from slot 2 with no type check, so a missing or non-string
                // argument is not rejected here and is left for LoadXLua to handle.
                string _name = LuaAPI.lua_tostring(L, 2);
                
                    byte[] gen_ret = gen_to_be_invoked.LoadXLua( _name );
                    // A Lua string can hold any bytes, so the byte array is returned as one string
                    // value and Lua code gets the loaded content unchanged.
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                // One result, the byte string just pushed.
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Chooses between two LoadLevel overloads: a name, an unload flag and a completion
        /// callback, plus an optional level name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadLevel(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The name slots accept nil or a string and the flag slot must be a real boolean,
                // so passing 0 or 1 as the flag rejects the branch and raises the
                // invalid-arguments error instead of being treated as a truth value.
                if(gen_param_count == 5&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& translator.Assignable<System.Action>(L, 4)&& (LuaAPI.lua_isnil(L, 5) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 5))) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    // Safe to read as a boolean here because the type check above already required
                    // a boolean value in slot 3.
                    bool _unloadAllLoadedObjects = LuaAPI.lua_toboolean(L, 3);
                    System.Action _completed = translator.GetDelegate<System.Action>(L, 4);
                    // The fifth slot may be nil, which the type check allows, so the four-argument
                    // overload can still be reached with an explicit nil level name.
                    string _levelName = LuaAPI.lua_tostring(L, 5);
                    gen_to_be_invoked.LoadLevel( _name, _unloadAllLoadedObjects, _completed, _levelName );
                    
                    
                    
                    return 0;
                }
                // Shorter form without the level name; its checks are the same as the first three
                // argument checks above.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& translator.Assignable<System.Action>(L, 4)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    bool _unloadAllLoadedObjects = LuaAPI.lua_toboolean(L, 3);
                    System.Action _completed = translator.GetDelegate<System.Action>(L, 4);
                    gen_to_be_invoked.LoadLevel( _name, _unloadAllLoadedObjects, _completed );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached on any count other than 4 or 5, on a flag that is not a boolean, or on a
            // name that is neither a string nor nil.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr.LoadLevel!");
            
        }
        
        /// <summary>
        /// Asynchronous counterpart of LoadLevel with a single signature, so its arguments are read
        /// without any count or type checks.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadLevelAsync(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                string _name = LuaAPI.lua_tostring(L, 2);
                // Uses Lua truth rules because nothing checks the type: nil and false give false
                // and every other value, including 0, gives true; a call that omits the flag
                // therefore passes false.
                bool _unloadAllLoadedObjects = LuaAPI.lua_toboolean(L, 3);
                System.Action _completed = translator.GetDelegate<System.Action>(L, 4);
                
                // The callback passed in is handed on as it is; the wrapper returns before it runs
                // and pushes no results.
                gen_to_be_invoked.LoadLevelAsync( _name, _unloadAllLoadedObjects, _completed );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Returns an asset bundle looked up by name; the result is pushed through the translator
        /// so Lua gets a reference to that C# object.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetAssetBundle(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                // The name is read from slot 2 without a type check, so an omitted or wrong
                // argument is left for GetAssetBundle to handle.
                string _name = LuaAPI.lua_tostring(L, 2);
                
                    UnityEngine.AssetBundle gen_ret = gen_to_be_invoked.GetAssetBundle( _name );
                    // Push wraps the returned bundle for Lua; the returned 1 tells Lua to take it
                    // as the single result.
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes one string key from slot 2 to LoadManifest and pushes nothing back, so Lua gets
        /// no return value from this call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadManifest(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                string _key = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.LoadManifest( _key );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static function: with no receiver, the key is in slot 1 and the flag in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetLocalManifest_xlua_st_(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                string _key = LuaAPI.lua_tostring(L, 1);
                // The flag follows Lua truth rules, so omitting it passes false and any non-nil,
                // non-false value passes true.
                bool _bundle = LuaAPI.lua_toboolean(L, 2);
                
                    UnityEngine.AssetBundleManifest gen_ret = Eel.AssetBundles.AssetMgr.GetLocalManifest( _key, _bundle );
                    // The manifest object is pushed as the single result for Lua to use.
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Takes an asset bundle and a callback that receives a bundle, and returns the enumerator
        /// produced by the C# method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetDecryptAssetBundleAsync(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                // GetObject converts slot 2 using the asset bundle type, so the caller must pass a
                // bundle object previously received from C#.
                UnityEngine.AssetBundle _ab = (UnityEngine.AssetBundle)translator.GetObject(L, 2, typeof(UnityEngine.AssetBundle));
                // The callback type takes a bundle argument, so the Lua function given in slot 3
                // receives a bundle when the C# side invokes it.
                System.Action<UnityEngine.AssetBundle> _completed = translator.GetDelegate<System.Action<UnityEngine.AssetBundle>>(L, 3);
                
                    System.Collections.IEnumerator gen_ret = gen_to_be_invoked.GetDecryptAssetBundleAsync( _ab, _completed );
                    // PushAny pushes the enumerator as an object; this wrapper does not iterate
                    // it, so whatever work it holds runs only when something steps through it.
                    translator.PushAny(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static function taking raw bytes, an integer and a path string from slots 1 to 3; it
        /// pushes nothing back, so Lua gets no value from the call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Decryption_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                // lua_tobytes reads the Lua string in slot 1 as a byte array, which lets binary
                // data pass in without text conversion.
                byte[] _asset = LuaAPI.lua_tobytes(L, 1);
                // The second argument is read as a 32-bit integer before being passed on.
                System.Int32 _keys = LuaAPI.xlua_tointeger(L, 2);
                string _loadPath = LuaAPI.lua_tostring(L, 3);
                Eel.AssetBundles.AssetMgr.Decryption( _asset, _keys, _loadPath );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Mirrors Decryption with the same three arguments in the same slots, and likewise returns
        /// nothing to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Encryption_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                byte[] _asset = LuaAPI.lua_tobytes(L, 1);
                System.Int32 _keys = LuaAPI.xlua_tointeger(L, 2);
                string _loadPath = LuaAPI.lua_tostring(L, 3);
                Eel.AssetBundles.AssetMgr.Encryption( _asset, _keys, _loadPath );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Chooses between Unload with a bundle name and an unload flag, or with the name alone.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Unload(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // As in LoadLevel, the flag must be a true boolean, so a numeric flag gives the
                // invalid-arguments error rather than a conversion.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)) 
                {
                    string _assetbundleName = LuaAPI.lua_tostring(L, 2);
                    bool _unloadAllLoadedObjects = LuaAPI.lua_toboolean(L, 3);
                    gen_to_be_invoked.Unload( _assetbundleName, _unloadAllLoadedObjects );
                    
                    
                    
                    return 0;
                }
                // With only the name, the single-parameter overload runs and that overload decides
                // the unload behaviour.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))) 
                {
                    string _assetbundleName = LuaAPI.lua_tostring(L, 2);
                    gen_to_be_invoked.Unload( _assetbundleName );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached on any count other than 2 or 3, or when the name is neither a string nor
            // nil.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr.Unload!");
            
        }
        
        /// <summary>
        /// Takes only the receiver; extra arguments are not checked and are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_UnloadUnusedAssets(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
                gen_to_be_invoked.UnloadUnusedAssets(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Takes only the receiver and calls Release; like the method above, it ignores extra
        /// arguments and pushes no result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Release(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr gen_to_be_invoked = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
                gen_to_be_invoked.Release(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static function with no arguments; it returns one string, the output path reported by
        /// the C# method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetAssetBundleOutPutPath_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                
                    string gen_ret = Eel.AssetBundles.AssetMgr.GetAssetBundleOutPutPath(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes slot 1 straight into FormatPath and returns the formatted string as the single
        /// result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_FormatPath_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                    string gen_ret = Eel.AssetBundles.AssetMgr.FormatPath( LuaAPI.lua_tostring(L, 1) );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static function returning a bundle path for a name in slot 1 and a flag in slot 2; the
        /// flag follows Lua truth rules, so omitting it passes false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetAssetBundlePathAccordingToTheEncryption_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                string _assetbundleName = LuaAPI.lua_tostring(L, 1);
                bool _isEncryption = LuaAPI.lua_toboolean(L, 2);
                
                    string gen_ret = Eel.AssetBundles.AssetMgr.GetAssetBundlePathAccordingToTheEncryption( _assetbundleName, _isEncryption );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Same argument layout as the function above, a bundle name then a flag, and returns one
        /// path string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetRealAssetPath_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                string _abName = LuaAPI.lua_tostring(L, 1);
                bool _isEncryption = LuaAPI.lua_toboolean(L, 2);
                
                    string gen_ret = Eel.AssetBundles.AssetMgr.GetRealAssetPath( _abName, _isEncryption );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Static function with no arguments that returns one string, the name reported by
        /// GetManifestFileName.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetManifestFileName_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                
                    string gen_ret = Eel.AssetBundles.AssetMgr.GetManifestFileName(  );
                    LuaAPI.lua_pushstring(L, gen_ret);
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes the value in slot 1 to ABLog as a string and returns no value, so Lua can send
        /// messages to the C# logging routine.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ABLog_xlua_st_(RealStatePtr L)
        {
            
            try {
                
                Eel.AssetBundles.AssetMgr.ABLog( LuaAPI.lua_tostring(L, 1) );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Exposes an extension method as if it were an instance method: the receiver in slot 1
        /// becomes the extension's first argument, followed by a name, a callback taking a string
        /// and a game object, and an optional path.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadOfGameObject(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr _self = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The name and path slots each accept a string or nil, and slot 3 must convert to
                // the two-argument callback type, or the branch is skipped.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Action<string, UnityEngine.GameObject>>(L, 3)&& (LuaAPI.lua_isnil(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4))) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    System.Action<string, UnityEngine.GameObject> _completed = translator.GetDelegate<System.Action<string, UnityEngine.GameObject>>(L, 3);
                    string _path = LuaAPI.lua_tostring(L, 4);
                    // Called through the extensions class with the receiver passed explicitly,
                    // since an extension method is a static method whose first parameter is the
                    // receiver.
                    Eel.AssetBundles.AssetMgrExtensions.LoadOfGameObject( _self, _name, _completed, _path );
                    
                    
                    
                    return 0;
                }
                // Without a path, the shorter extension overload is used and that overload decides
                // the path.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Action<string, UnityEngine.GameObject>>(L, 3)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    System.Action<string, UnityEngine.GameObject> _completed = translator.GetDelegate<System.Action<string, UnityEngine.GameObject>>(L, 3);
                    Eel.AssetBundles.AssetMgrExtensions.LoadOfGameObject( _self, _name, _completed );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached on a count other than 3 or 4, or when a slot fails its type check.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr.LoadOfGameObject!");
            
        }
        
        /// <summary>
        /// Same argument rules and dispatch as LoadOfGameObject, but it calls the asynchronous
        /// extension method, so results reach Lua only through the callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadAsyncOfGameObject(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Eel.AssetBundles.AssetMgr _self = (Eel.AssetBundles.AssetMgr)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Four slots: receiver, a name that may be nil, the callback, and a path that may
                // be nil.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Action<string, UnityEngine.GameObject>>(L, 3)&& (LuaAPI.lua_isnil(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4))) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    System.Action<string, UnityEngine.GameObject> _completed = translator.GetDelegate<System.Action<string, UnityEngine.GameObject>>(L, 3);
                    string _path = LuaAPI.lua_tostring(L, 4);
                    Eel.AssetBundles.AssetMgrExtensions.LoadAsyncOfGameObject( _self, _name, _completed, _path );
                    
                    
                    
                    return 0;
                }
                // Shorter form without the path, again checked slot by slot before any value is
                // converted.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Action<string, UnityEngine.GameObject>>(L, 3)) 
                {
                    string _name = LuaAPI.lua_tostring(L, 2);
                    System.Action<string, UnityEngine.GameObject> _completed = translator.GetDelegate<System.Action<string, UnityEngine.GameObject>>(L, 3);
                    Eel.AssetBundles.AssetMgrExtensions.LoadAsyncOfGameObject( _self, _name, _completed );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached on a count other than 3 or 4, or when a slot fails its type check.
            return LuaAPI.luaL_error(L, "invalid arguments to Eel.AssetBundles.AssetMgr.LoadAsyncOfGameObject!");
            
        }
        
		
		
		
		
    }
}
