# Builds Snaptop, its stand-ins in stubs/ and its tests into bin/, and runs the tests.
bin/libwin32stub.so: stubs/win32.c
	mkdir -p bin
	gcc -shared -fPIC -O2 -Wall -o $@ $< -lX11 -lgdiplus

build: bin/libwin32stub.so
	xbuild /nologo /verbosity:minimal tests/Snaptop.Tests.csproj

test: build
	cd bin && HOME=$$(mktemp -d) MONO_IOMAP=all $(if $(DISPLAY),,xvfb-run -a -s "-screen 0 1024x768x24") \
	  timeout 900 nunit-console -nologo -noshadow Snaptop.Tests.dll

.PHONY: build test
